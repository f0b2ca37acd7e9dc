// Stand-in for UnityEngine (not the real engine): Texture, the base of textures.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }
}
