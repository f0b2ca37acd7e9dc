// Stand-in for UnityEngine (not the real engine): GUIUtility, with the system clipboard held in memory.
namespace UnityEngine
{
    public class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
