// Stand-in for UnityEngine (not the real engine): Time, on a stand-in clock that advances Engine.FrameTime a frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static double s_Unscaled;
        internal static double s_Realtime;
        static double s_LevelLoadTime;
        static float s_TimeScale = 1f;

        public static float time
        {
            get { return (float)s_Time; }
        }

        public static float deltaTime
        {
            // Stays the frame time inside FixedUpdate too, where Unity returns fixedDeltaTime.
            get { return Engine.FrameTime * s_TimeScale; }
        }

        public static float unscaledTime
        {
            get { return (float)s_Unscaled; }
        }

        public static float unscaledDeltaTime
        {
            get { return Engine.FrameTime; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        /// <summary>
        /// Moves by whole frame times, not by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)s_Realtime; }
        }

        public static int frameCount
        {
            get { return Engine.FrameCount; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeSinceLevelLoad
        {
            get { return (float)(s_Time - s_LevelLoadTime); }
        }

        internal static void Advance(float frameTime)
        {
            s_Time += frameTime * s_TimeScale;
            s_Unscaled += frameTime;
            s_Realtime += frameTime;
        }

        internal static void MarkLevelLoad()
        {
            s_LevelLoadTime = s_Time;
        }

        internal static void ResetClock()
        {
            s_Time = 0;
            s_Unscaled = 0;
            s_Realtime = 0;
            s_LevelLoadTime = 0;
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
