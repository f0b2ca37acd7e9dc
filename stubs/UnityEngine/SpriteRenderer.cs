// Stand-in for UnityEngine (not the real engine): SpriteRenderer; it holds its sprite and draws nothing.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
