// Stand-in for UnityEngine (not the real engine): RenderTexture; cameras draw nothing into it.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTextureFormat format { get; private set; }

        public RenderTexture()
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        /// <summary>
        /// Each call gives a new texture, where Unity hands out pooled temporaries.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height)
        {
            return new RenderTexture { width = width, height = height };
        }

        public void DiscardContents()
        {
        }
    }
}
