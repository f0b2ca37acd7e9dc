using System;
using System.Collections;

namespace Cute
{
	/// <summary>The account this device signs in with, and the session the server gave it.</summary>
	public class Certification
	{
		public static int ViewerId;
		public static long ShortUdid;
		public static string SessionId = "";
		public static string Udid = "";
		/// <summary>Set for a build under the licensing authority's rules, which hides some options.</summary>
		public static bool IsBanshuFlag;

		/// <summary>True where the licensed (banshu) card versions replace the originals.</summary>
		public static bool IsBanshuOpen;

		/// <summary>Forgets the account and session, so the next start signs up again.</summary>
		public static void InitializeFileds()
		{
			ViewerId = 0;
			ShortUdid = 0;
			SessionId = "";
			Udid = "";
		}

		public void GenerateUdid()
		{
			Udid = Guid.NewGuid().ToString();
		}

		/// <summary>Makes sure the device has an id, then lets the game start check pass.</summary>
		public IEnumerator Login()
		{
			if (string.IsNullOrEmpty(Udid)) {
				GenerateUdid();
			}
			Toolbox.BootNetwork.IsDoneGameStartCheck = true;
			yield break;
		}
	}
}
