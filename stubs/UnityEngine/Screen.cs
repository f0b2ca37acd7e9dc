// Stand-in for UnityEngine (not the real engine): Screen, a 1920x1080 landscape display, with ScreenOrientation and SleepTimeout.
namespace UnityEngine
{
    public static class Screen
    {
        static int s_Width = 1920;
        static int s_Height = 1080;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static bool fullScreen { get; set; }

        /// <summary>
        /// Fixed at 96; Unity reports the display's dpi, or 0 if unknown.
        /// </summary>
        public static float dpi
        {
            get { return 96f; }
        }

        /// <summary>
        /// Takes effect at once here; Unity applies it after the frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            fullScreen = fullscreen;
        }

        internal static void ResetState()
        {
            s_Width = 1920;
            s_Height = 1080;
            orientation = ScreenOrientation.LandscapeLeft;
            sleepTimeout = SleepTimeout.SystemSetting;
            fullScreen = false;
        }
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3,
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
