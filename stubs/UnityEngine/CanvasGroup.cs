// Stand-in for UnityEngine (not the real engine): CanvasGroup, the alpha of a group of uGUI elements.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
