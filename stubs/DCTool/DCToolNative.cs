// Stand-in for the quality (data-collection) SDK's native side (not the real SDK): nothing is
// uploaded. It keeps the report document being built and, on each start, adds it to Sent.
using System.Collections.Generic;

namespace UniSDK.Dctool
{
	public static class DCToolNative
	{
		public class Report
		{
			public int Scene = -1;
			public string StartType = "";
			public readonly Dictionary<string, string> Props = new Dictionary<string, string>();
		}

		public static readonly List<Report> Sent = new List<Report>();

		private static Report s_Document = new Report();

		public static void ResetDocument() { s_Document = new Report(); }
		public static void SetScene(int scene) { s_Document.Scene = scene; }
		public static void SetStartType(string startType) { s_Document.StartType = startType; }
		public static void SetProp(string key, string value) { s_Document.Props[key] = value; }

		public static void Start()
		{
			Sent.Add(s_Document);
			s_Document = new Report();
		}

		public static void Reset()
		{
			Sent.Clear();
			s_Document = new Report();
		}
	}
}
