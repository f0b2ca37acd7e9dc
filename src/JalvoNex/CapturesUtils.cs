/*
 * Screen capture and texture helpers: they read pixels from the screen or a camera render into new
 * Texture2D objects, combine images, shrink them and write them to disk as PNG. The capture
 * methods return a texture that the caller owns and must destroy. CanpatureSceen and SaveThumbPng
 * follow this pattern: they capture or scale, save through Save2Png, then destroy. Merge2Textures
 * hands its result to MergeQRCode, so a background, a centred insert and a bottom-right code image
 * are combined in one call. The ReadPixels-based methods read from the active render target, so
 * they need to run while it holds the wanted frame.
 */
using System;
using System.IO;
using UnityEngine;

namespace JalvoNex
{
    public class CapturesUtils
    {
        public static void FullScreenShot(string path)
        {
            // The path is logged before the request is made. ScreenCapture.CaptureScreenshot
            // writes the file later in the frame, so the file is not on disk yet when this method
            // returns.
            LogHelper.Log($"FullScreenShot path:{path}");
            ScreenCapture.CaptureScreenshot(path);
        }

        //适配屏幕短的情况，rect高要小于等于摄像机拉伸出来的高
        public static Texture2D ScreenShotByRect(Rect rect, bool checkerror = false)
        {
            // RGB24 has no alpha channel, so the copied pixels are opaque. The rect size is
            // truncated to whole pixels.
            Texture2D tex1 = new Texture2D((int)rect.width, (int)rect.height, (TextureFormat)TextureFormat.RGB24, false);
            tex1.ReadPixels(rect, 0, 0);
            tex1.Apply();

            // progress turns true once any sampled pixel differs from the centre pixel. If every
            // sample matches the centre, the frame counts as blank and null is returned.
            bool progress = false;
            Color center = tex1.GetPixel((int)rect.width / 2, (int)rect.height / 2);
            // Samples the diagonal at (10,10), (30,30) and so on while inside both sides. For a
            // 100x50 rect that gives (10,10) and (30,30), each checked against the centre at
            // (50,25). A rect of 10 pixels or less on either side takes no samples, so it always
            // returns null.
            for (int i = 10; i < rect.width && i < rect.height; i += 20)
            {
                Color pixel = tex1.GetPixel(i, i);
                if (center != pixel)
                {
                    progress = true;
                    break;
                }
            }
            if (!progress)
            {
                // The blank texture is destroyed here, so callers must check the result for null.
                UnityEngine.Object.Destroy(tex1);
                tex1 = null;
            }

            return tex1;
        }

        public static void CanpatureSceen(string path)
        {
            // Reads the whole screen at its current size into an ARGB32 texture, which is
            // destroyed once the PNG is written.
            var tex = CaptureScreenshot(new Rect(0, 0, Screen.width, Screen.height));
            Save2Png(tex, path);
            UnityEngine.Object.Destroy(tex);
        }

        public static void SaveThumbPng(Texture2D tex, string path, int width = 32, int height = 32)
        {
            // ScaleTexture samples tex down into a new texture, so the saved PNG is the shrunk image
            // and tex keeps its pixels; the shrunk copy is destroyed once saved.
            var thumb = ScaleTexture(tex, width, height);
            Save2Png(thumb, path);
            UnityEngine.Object.Destroy(thumb);
        }

        /// <summary>
        /// Unlike ScreenShotByRect, this keeps alpha (ARGB32) and never returns null. The caller
        /// owns the texture and must destroy it.
        /// </summary>
        public static Texture2D CaptureScreenshot(Rect rect)
        {
            Texture2D tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.ARGB32, false);
            tex.ReadPixels(rect, 0, 0);
            tex.Apply();
            return tex;
        }

        //不推荐使用~容易产生错误，必须保证，renderTargetSize <= arewWidth(计算出来的）
        public static Texture2D ScreenShotByCamera(Camera camera, Rect rect, Vector2 renderTargetSize)
        {
            // The camera renders into a temporary target of renderTargetSize, and rect is then
            // read from that target, so rect must lie inside it.
            RenderTexture renderTexture = RenderTexture.GetTemporary((int)renderTargetSize.x, (int)renderTargetSize.y); ;
            camera.targetTexture = renderTexture;
            camera.Render();

            RenderTexture.active = renderTexture;
            Texture2D cutTexture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            //注意这个未知位置,像素开始点是左下角为原点的x,y,跟rectTransform的坐标不一样
            cutTexture.ReadPixels(rect, 0, 0);
            cutTexture.Apply();
            // Resets the camera target and the active render target to null, so later rendering
            // and ReadPixels calls go back to the screen.
            camera.targetTexture = null;
            RenderTexture.active = null;
            renderTexture.DiscardContents();
            UnityEngine.Object.Destroy(renderTexture);
            return cutTexture;
        }

        public static void Save2Png(Texture2D tx2D, string filePath)
        {
            // File.WriteAllBytes replaces any existing file at filePath.
            var data = tx2D.EncodeToPNG();
            File.WriteAllBytes(filePath, data);
        }

        public static void DelImg(string filePath)
        {
            // A missing file is skipped. Only IOException is caught and written to Console, so
            // other exceptions, such as an access error, reach the caller.
            if (File.Exists(filePath))
            {
                try
                {
                    File.Delete(filePath);
                }
                catch (IOException e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        //合并二维码
        public static Texture2D MergeQRCode(Texture2D bg, Texture2D qrcode, bool needQrCodeBg = false)
        {
            // A null qrcode returns bg unchanged. bg is changed in place and the same object is
            // returned.
            if (qrcode != null)
            {
                // Texture y runs upward, so this offset puts the code in the bottom-right corner.
                // For a 1024-wide bg and a 128-wide code, x spans 896..1023.
                Vector2 mPos = new Vector2(bg.width - qrcode.width, 0);// 二维码在截图中显示的位置，右下角
                for (int i = 0; i < qrcode.height; i++)
                {
                    for (int j = 0; j < qrcode.width; j++)
                    {
                        Color srcCol = qrcode.GetPixel(j, i);
                        // With needQrCodeBg every pixel is copied. Otherwise pixels exactly equal
                        // to Color.white are skipped, so the background stays visible there.
                        if (needQrCodeBg)
                        {
                            // The colour is multiplied by its alpha, with the alpha channel scaled
                            // too, and written over bg without blending.
                            Color col = srcCol * srcCol.a;
                            bg.SetPixel((int)(j + mPos.x), (int)(i + mPos.y), col);
                        }
                        else if (!srcCol.Equals(Color.white))
                        {
                            Color col = srcCol * srcCol.a;
                            bg.SetPixel((int)(j + mPos.x), (int)(i + mPos.y), col);
                        }
                    }
                }
                bg.Apply();
            }
            return bg;
        }

        public static Texture2D Merge2Textures(Texture2D nt, Texture2D bg, Texture2D insert, Texture2D qrcode = null)
        {
            // nt takes bg's pixels as a whole, so bg must have the same pixel count as nt.
            nt.SetPixels(bg.GetPixels());
            // Integer division centres insert. An nt 1080 wide and an insert 500 wide give x =
            // 290; odd gaps round down.
            Vector2 insertPos = new Vector2((nt.width - insert.width) / 2, (nt.height - insert.height) / 2);
            for (int i = 0; i < insert.height; i++)
            {
                for (int j = 0; j < insert.width; j++)
                {
                    var s = insert.GetPixel(j, i);
                    // Color * float scales alpha too, so srcCol.a is s.a squared. With s.a at 0.5,
                    // the insert adds half its RGB and the pixel underneath keeps 0.75 of its
                    // value.
                    Color srcCol = s * s.a;
                    Color col = nt.GetPixel((int)(j + insertPos.x), (int)(i + insertPos.y)) * (1 - srcCol.a);
                    nt.SetPixel((int)(j + insertPos.x), (int)(i + insertPos.y), col + srcCol);
                }
            }
            nt.Apply();
            // MergeQRCode runs with needQrCodeBg false, and it returns nt unchanged when qrcode is
            // null.
            nt = CapturesUtils.MergeQRCode(nt, qrcode);
            return nt;
        }

        private static Texture2D ScaleTexture(Texture2D srcTex, int targetW, int targetH)
        {
            Texture2D nTex = new Texture2D(targetW, targetH, srcTex.format, false);

            for (int i = 0; i < nTex.height; i++)
            {
                for (int j = 0; j < nTex.width; j++)
                {
                    // The UV is j/width, so samples step from 0 up to (w-1)/w. For a 32-pixel
                    // thumb, the last column samples u = 31/32 of the source, filtered bilinearly
                    // between source pixels.
                    var newColor = srcTex.GetPixelBilinear((float)j / (float)nTex.width, (float)i / (float)nTex.height);
                    nTex.SetPixel(j, i, newColor);
                }
            }
            nTex.Apply();
            return nTex;
        }

        public static Texture2D LoadTexture(string path)
        {
            // Resources.Load takes a path relative to a Resources folder, without an extension. A
            // missing asset or one that is not a Texture2D gives null, which is logged and then
            // returned.
            Texture2D tex = Resources.Load(path) as Texture2D;
            if (tex == null)
            {
                LogHelper.Error("tex is null !!! can not load:" + path);
            }
            return tex;
        }
    }
}
