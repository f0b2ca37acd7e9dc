// Stand-in for UnityEngine (not the real engine): WebCamTexture; this machine has no camera, so its frame is blank.
namespace UnityEngine
{
    public class WebCamTexture : Texture
    {
        public Color32[] GetPixels32()
        {
            return new Color32[width * height];
        }
    }
}
