// Stand-in for the platform SDK's API calls by name (SdkU3d.callSdkApi), not the real SDK: the QR
// code maker draws the text of the SDK property QRCODE_CONTENT (with the game's QRCodeUtility) into a PNG file
// and answers OnCreateQRCodeDone with its path; the scanner (no camera) answers
// OnCodeScannerFinish with the text a run or test put in the property SCAN_TEXT, or as cancelled
// when there is none. The share (no app to share to) answers OnShare as done, with the channel and
// picture of the properties SHARE_CHANNEL and SHARE_IMAGE.
// Answers go through the native stand-in's queue, so they come on the next
// SDK RunLoop. Other names do nothing.
using System.IO;
using System.Runtime.InteropServices;
using LitJson;
using UnityEngine;

namespace NtUniSdk.Unity3d
{
    public static class SdkApi
    {
        public const string QRCODE_CONTENT = "QRCODE_CONTENT";
        public const string SCAN_TEXT = "standin_scan_text";
        const int QRCODE_SIZE = 400;

        [DllImport("windowsProject")] static extern void StandIn_Answer(int code, string type, string data);

        static int s_Made;

        public static void Call(string name)
        {
            switch (name)
            {
                case "ntCreateQRCode":
                    string content = SdkU3d.getPropStr(QRCODE_CONTENT);
                    if (string.IsNullOrEmpty(content))
                    {
                        StandIn_Answer(1, "OnCreateQRCodeDone", "");
                        break;
                    }
                    string path = Path.Combine(Application.temporaryCachePath, "qrcode_" + (++s_Made) + ".png");
                    File.WriteAllBytes(path, Wizard.QRCodeUtility.CreateQrCodeTexture(QRCODE_SIZE, QRCODE_SIZE, content).EncodeToPNG());
                    StandIn_Answer(0, "OnCreateQRCodeDone", path);
                    break;
                case "ntScannerQRCode":
                    string text = SdkU3d.getPropStr(SCAN_TEXT);
                    var answer = new JsonData();
                    answer["code"] = string.IsNullOrEmpty(text) ? 1 : 0;
                    answer["extra"] = text;
                    StandIn_Answer(0, "OnCodeScannerFinish", answer.ToJson());
                    break;
                case "ntShare":
                    var shared = new JsonData();
                    shared["channel"] = SdkU3d.getPropStr("SHARE_CHANNEL");
                    shared["image"] = SdkU3d.getPropStr("SHARE_IMAGE");
                    StandIn_Answer(0, "OnShare", shared.ToJson());
                    break;
            }
        }
    }
}
