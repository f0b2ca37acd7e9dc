using System.Collections.Generic;

namespace Zenvalor
{
	/// <summary>The feature switches the server sent; a switch it did not send is off.</summary>
	public class OpenFlagMgr
	{
		private static readonly HashSet<OpenFlagType> s_Enabled = new HashSet<OpenFlagType>();

		public static bool IsEnabled(OpenFlagType type)
		{
			return s_Enabled.Contains(type);
		}

		public static void Set(OpenFlagType type, bool enabled)
		{
			if (enabled) {
				s_Enabled.Add(type);
			}
			else {
				s_Enabled.Remove(type);
			}
		}
	}
}
