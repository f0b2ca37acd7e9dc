// Stand-in for UnityEngine (not the real engine): Input. There is no pointer here; a test may hold a mouse button down.
namespace UnityEngine
{
    public static partial class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }
        /// <summary>Which mouse buttons are held, and which were let go this frame.</summary>
        public static bool[] MouseButtonsHeld = new bool[3];
        public static bool[] MouseButtonsUp = new bool[3];

        public static bool GetMouseButton(int button)
        {
            return MouseButtonsHeld[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return MouseButtonsUp[button];
        }
    }
}
