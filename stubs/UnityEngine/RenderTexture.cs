// Stand-in for UnityEngine (not the real engine): RenderTexture; cameras draw nothing into it.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public static RenderTexture GetTemporary(int width, int height)
        {
            return new RenderTexture { width = width, height = height };
        }

        public void DiscardContents()
        {
        }
    }
}
