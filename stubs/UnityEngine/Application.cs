// Stand-in for UnityEngine (not the real engine): Application, as a Windows player whose folders live under one temp folder.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        const SystemLanguage DefaultLanguage = SystemLanguage.ChineseSimplified;
        static string s_Root;
        static bool s_InLogCallback;

        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        // Settable: the stand-in's way for a test to run as another platform.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

        // Settable: the stand-in's way for a test to pick the device language.
        public static SystemLanguage systemLanguage { get; set; } = DefaultLanguage;

        public static bool isPlaying
        {
            // Fixed at true here, while Unity gives false in the editor outside play mode.
            get { return true; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isMobilePlatform
        {
            get { return false; }
        }

        public static string version
        {
            get { return "1.0.0"; }
        }

        public static string identifier
        {
            get { return "com.standin.program"; }
        }

        public static string productName
        {
            get { return "Program"; }
        }

        public static string companyName
        {
            get { return "StandIn"; }
        }

        public static string unityVersion
        {
            get { return "2019.4.0f1"; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        // Settable: the stand-in's way for a test to take the network away.
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath
        {
            // Each folder here sits under one temp folder per process and is created on first
            // read, while Unity's Windows player puts dataPath in the folder beside the
            // executable.
            get { return Folder("persistent"); }
        }

        public static string temporaryCachePath
        {
            get { return Folder("cache"); }
        }

        public static string dataPath
        {
            get { return Folder("data"); }
        }

        public static string streamingAssetsPath
        {
            get { return Folder("data/StreamingAssets"); }
        }

        // Stand-in: the last address given to OpenURL.
        public static string LastOpenedURL { get; private set; }

        // Stand-in: set once Quit has been called.
        public static bool IsQuitRequested { get; private set; }

        /// <summary>
        /// This stub only logs and records the address, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
            LastOpenedURL = url;
        }

        /// <summary>
        /// The process keeps running here after the handlers run and the flag is set, while in
        /// Unity's player Quit ends the application.
        /// </summary>
        public static void Quit()
        {
            Engine.SendApplicationMessage("OnApplicationQuit", null);
            try
            {
                quitting?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            IsQuitRequested = true;
        }

        static string Folder(string sub)
        {
            if (s_Root == null)
            {
                s_Root = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId).Replace('\\', '/');
            }
            string path = s_Root + "/" + sub;
            Directory.CreateDirectory(path);
            return path;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            if (handlers == null || s_InLogCallback)
            {
                return;
            }
            s_InLogCallback = true;
            try
            {
                handlers(condition, stackTrace ?? Environment.StackTrace, type);
            }
            catch (Exception e)
            {
                Console.Out.WriteLine("[Error] logMessageReceived handler threw: " + e);
            }
            finally
            {
                s_InLogCallback = false;
            }
        }

        internal static void ResetState()
        {
            systemLanguage = DefaultLanguage;
            platform = RuntimePlatform.WindowsPlayer;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            targetFrameRate = -1;
            runInBackground = false;
            LastOpenedURL = null;
            IsQuitRequested = false;
            logMessageReceived = null;
            quitting = null;
        }
    }
}
