// Stand-in for UnityEngine (not the real engine): SystemInfo, facts about the device.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "PC";
    }
}
