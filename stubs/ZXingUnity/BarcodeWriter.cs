// Stand-in for ZXing.Net's Unity binding (zxing.unity.dll, not on NuGet): a barcode writer giving Unity Color32 pixels.
using UnityEngine;

namespace ZXing
{
    public class BarcodeWriter : BarcodeWriter<Color32[]>
    {
        public BarcodeWriter()
        {
            Renderer = new Color32Renderer();
        }
    }
}
