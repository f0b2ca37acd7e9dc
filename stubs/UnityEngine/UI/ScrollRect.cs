// Stand-in for UnityEngine (not the real engine): the uGUI ScrollRect, holding its scroll position (1 top, 0 bottom).
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition { get; set; } = 1f;
    }
}
