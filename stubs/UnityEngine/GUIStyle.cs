// Stand-in for UnityEngine (not the real engine): GUIStyle, the look of an immediate-mode GUI control; nothing is drawn.
namespace UnityEngine
{
    public class GUIStyle
    {
    }
}
