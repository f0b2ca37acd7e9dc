// Stand-in for UnityEngine (not the real engine): the immediate-mode GUI; nothing is drawn.
namespace UnityEngine
{
    public class GUI
    {
        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
