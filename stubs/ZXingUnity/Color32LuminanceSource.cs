// Stand-in for ZXing.Net's Unity binding (zxing.unity.dll, not on NuGet): a luminance source over Unity Color32 pixels.
using UnityEngine;

namespace ZXing
{
    /// <summary>
    /// Reads pixels in array order, stopping at the shorter of the pixel and luminance arrays.
    /// </summary>
    public class Color32LuminanceSource : BaseLuminanceSource
    {
        public Color32LuminanceSource(Color32[] color32s, int width, int height) : base(width, height)
        {
            for (int i = 0; i < color32s.Length && i < luminances.Length; i++)
            {
                Color32 c = color32s[i];
                luminances[i] = (byte)((RChannelWeight * c.r + GChannelWeight * c.g + BChannelWeight * c.b) >> ChannelWeight);
            }
        }

        protected Color32LuminanceSource(byte[] luminanceArray, int width, int height) : base(luminanceArray, width, height)
        {
        }

        protected override LuminanceSource CreateLuminanceSource(byte[] newLuminances, int width, int height)
        {
            return new Color32LuminanceSource(newLuminances, width, height);
        }
    }
}
