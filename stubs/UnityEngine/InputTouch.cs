// Stand-in for UnityEngine (not the real engine): the touches on the screen; none unless a test sets them.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static partial class Input
    {
        /// <summary>The fingers on the screen this frame.</summary>
        public static List<Touch> Touches { get; } = new List<Touch>();

        public static int touchCount { get { return Touches.Count; } }

        public static Touch GetTouch(int index)
        {
            return Touches[index];
        }
    }
}
