// Stand-in for UnityEngine (not the real engine): Input. There is no pointer here; a test may hold a mouse button down.
namespace UnityEngine
{
    public static partial class Input
    {
        public static bool[] MouseButtonsHeld = new bool[3];

        public static bool GetMouseButton(int button)
        {
            return MouseButtonsHeld[button];
        }
    }
}
