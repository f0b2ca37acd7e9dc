// Stand-in for the platform SDK's C# side (not the real SDK): the data-report module, which here
// only keeps the report steps (and blocked texts) it was given, in order.
using System.Collections.Generic;

namespace NtUniSdk
{
    public static class NtDRPF
    {
        public static readonly List<string> Reports = new List<string>();

        public static void Init() { Reports.Add("Init"); }
        public static void UseDeckLongCode(string code) { Reports.Add("UseDeckLongCode " + code); }
        public static void Activation() { Reports.Add("Activation"); }
        public static void Load(int step) { Reports.Add("Load " + step); }
        public static void Update(int result) { Reports.Add("Update " + result); }
        public static void SendShieldContent(int contentType, int code, string content) { Reports.Add("Shield " + contentType + " " + code + " " + content); }
    }
}
