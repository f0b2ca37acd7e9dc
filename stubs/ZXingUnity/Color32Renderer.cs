// Stand-in for ZXing.Net's Unity binding (zxing.unity.dll, not on NuGet): renders a bit matrix as Color32 pixels, black on white.
using UnityEngine;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing
{
    public class Color32Renderer : IBarcodeRenderer<Color32[]>
    {
        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, null);
        }

        // Pixel i is column i % width of row i / width, as the matrix holds it.
        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            Color32[] result = new Color32[matrix.Width * matrix.Height];
            int offset = 0;
            for (int y = 0; y < matrix.Height; y++)
            {
                for (int x = 0; x < matrix.Width; x++)
                {
                    result[offset++] = matrix[x, y] ? new Color32(0, 0, 0, 255) : new Color32(255, 255, 255, 255);
                }
            }
            return result;
        }
    }
}
