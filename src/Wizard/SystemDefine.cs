using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace Wizard
{
	/// <summary>
	/// Fixed settings of this build. The default application server comes from the
	/// GAME_SERVER_URL environment setting, so a run points it at its own server.
	/// </summary>
	public static class SystemDefine
	{
		public static string _scheme = "http";

		public static string _applicationServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://localhost:8080/";

		/// <summary>True when the full resource set ships with the client.</summary>
		public static bool IsBigClient { get; private set; }

		/// <summary>The big client carries its resources in StreamingAssets/BigClient.</summary>
		public static IEnumerator CheckBigClient()
		{
			IsBigClient = Directory.Exists(Path.Combine(Application.streamingAssetsPath, "BigClient"));
			yield break;
		}

		/// <summary>This build is the mainland client.</summary>
		public static bool isOverSea()
		{
			return false;
		}
	}
}
