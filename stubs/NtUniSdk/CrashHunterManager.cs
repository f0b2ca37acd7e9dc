// Stand-in for the platform SDK's crash reporter (not the real one): it only records that it was
// started; no report leaves the machine.
namespace UniSDK
{
    public class CrashHunterManager
    {
        private static CrashHunterManager s_Instance;

        public bool IsInitialized { get; private set; }

        public static CrashHunterManager GetInstance()
        {
            if (s_Instance == null) s_Instance = new CrashHunterManager();
            return s_Instance;
        }

        public void Init()
        {
            IsInitialized = true;
        }
    }
}
