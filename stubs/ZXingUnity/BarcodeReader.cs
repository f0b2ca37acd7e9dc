// Stand-in for ZXing.Net's Unity binding (zxing.unity.dll, not on NuGet): a barcode reader of Unity Color32 pixels.
using UnityEngine;

namespace ZXing
{
    public class BarcodeReader : BarcodeReaderGeneric
    {
        public Result Decode(Color32[] rawColor32, int width, int height)
        {
            return Decode(new Color32LuminanceSource(rawColor32, width, height));
        }
    }
}
