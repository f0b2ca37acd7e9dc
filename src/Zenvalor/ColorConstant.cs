/*
 * Holds named 24-bit RGB colour values and converts such an int into an opaque Unity Color.
 */
using UnityEngine;

namespace Zenvalor
{
    public class ColorConstant
    {
        public const int COLOR_PURPLE_7554F2 = 0x7554F2;
        public const int COLOR_BLUE_0051E6 = 0x0051E6;
        public const int COLOR_BLUE_19D3DF = 0x19D3DF;
        public const int COLOR_GREEN_009900 = 0x009900;
        public const int COLOR_GREEN_99CC00 = 0x99CC00;
        public const int COLOR_YELLOW_FFCC00 = 0xFFCC00;
        public const int COLOR_ORANGE_FF6600 = 0xFF6600;
        public const int COLOR_WHITE_FFFFFF = 0xFFFFFF;
        public const int COLOR_RED_FF0000 = 0xFF0000;

        public static Color IntToColor(int colorInt)
        {
            float csFloat = 255;
            // Each channel is one byte that is masked, shifted down and divided by 255. For
            // example, 0xFF6600 gives red 255, green 102 and blue 0, which is Color(1, 0.4, 0, 1).
            // Bits above the low 24 are ignored, and alpha is always 1.
            int blue = (0xFF) & colorInt;
            int green = (0xFF00) & colorInt;
            green = green >> 8;
            int red = (0xFF0000) & colorInt;
            red = red >> 16;

            return new Color(red / csFloat , green / csFloat,  blue / csFloat , 1.0f);
        }
    }
}
