using System;
using UnityEngine;

namespace Wizard
{
	/// <summary>The card master data; the load API tells which version the server holds.</summary>
	public static class CardMaster
	{
		private const string KEY_VERSION = "CardMaster_Version";

		/// <summary>The version the device holds.</summary>
		public static string Version {
			get { return PlayerPrefs.GetString(KEY_VERSION, ""); }
		}

		/// <summary>Takes updateInfo as the version the device now holds, then calls back.</summary>
		public static void InitializeCardMaster(string updateInfo, Action onFinish)
		{
			PlayerPrefs.SetString(KEY_VERSION, updateInfo ?? "");
			onFinish.Call();
		}
	}
}
