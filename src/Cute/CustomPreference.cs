using UnityEngine;

namespace Cute
{
	/// <summary>
	/// Connection settings of the client, kept in PlayerPrefs so they survive restarts.
	/// </summary>
	public static class CustomPreference
	{
		private const string KEY_SCHEME = "CustomPreference_Scheme";
		private const string KEY_APPLICATION_SERVER_URL = "CustomPreference_ApplicationServerURL";
		private const string KEY_NODE_SERVER_URL = "CustomPreference_NodeServerURL";
		private const string KEY_IS_NEW_ACCOUNT = "CustomPreference_IsNewAccount";
		private const string KEY_SHOW_ANN_WHEN_START_GAME = "CustomPreference_ShowAnnWhenStartGame";
		private const string KEY_NORMAL_RESOURCE = "CustomPreference_NormalResource";
		private const string KEY_ANNOUNCEMENT_URL = "CustomPreference_AnnouncementUrl";
		private const string KEY_DABAIKE_URL = "CustomPreference_DaBaiKeUrl";

		/// <summary>True for the full resource set, false for the small one.</summary>
		public static bool IsNormalResource {
			get { return PlayerPrefs.GetInt(KEY_NORMAL_RESOURCE, 1) == 1; }
			set { PlayerPrefs.SetInt(KEY_NORMAL_RESOURCE, value ? 1 : 0); }
		}

		/// <summary>The text language the player chose at boot ("Chs", "Cht" ...); Chs when unset.</summary>
		public static string GetTextLanguage()
		{
			return PlayerPrefs.GetString("LANG_SETTING", global::Global.LANG_TYPE.Chs.ToString());
		}

		/// <summary>The announcement page the server set; empty when none.</summary>
		public static string GetAnnouncementUrl()
		{
			return PlayerPrefs.GetString(KEY_ANNOUNCEMENT_URL, "");
		}

		/// <summary>The game's encyclopedia page the server set; empty when none.</summary>
		public static string GetDaBaiKeUrl()
		{
			return PlayerPrefs.GetString(KEY_DABAIKE_URL, "");
		}

		/// <summary>False once the first start has set the player's name.</summary>
		public static void SetIsNewAccount(bool isNew)
		{
			PlayerPrefs.SetInt(KEY_IS_NEW_ACCOUNT, isNew ? 1 : 0);
		}

		public static void SetShowAnnWhenStartGame(bool isShow)
		{
			PlayerPrefs.SetInt(KEY_SHOW_ANN_WHEN_START_GAME, isShow ? 1 : 0);
		}

		/// <summary>The list of patch archives of the resources, on the resource server.</summary>
		public static string GetZipManifestUrlPath()
		{
			return AssetManager.ResourceServerUrl + "zip/manifest.csv";
		}

		public static string GetZipSoundsManifestUrlPath()
		{
			return AssetManager.ResourceServerUrl + "zip/sounds_manifest.csv";
		}

		/// <summary>The list of archives that patch everything at once.</summary>
		public static string GetZipAllPatchManifestUrlPath()
		{
			return AssetManager.ResourceServerUrl + "zip/all_manifest.csv";
		}

		public static string GetZipAllSoundsPatchManifestUrlPath()
		{
			return AssetManager.ResourceServerUrl + "zip/all_sounds_manifest.csv";
		}

		public static void SetScemeMode(string scheme)
		{
			PlayerPrefs.SetString(KEY_SCHEME, scheme);
		}

		/// <summary>The room server of the room being recovered.</summary>
		public static void SetNodeServerURL(string url)
		{
			PlayerPrefs.SetString(KEY_NODE_SERVER_URL, url);
		}

		public static string GetNodeServerURL()
		{
			return PlayerPrefs.GetString(KEY_NODE_SERVER_URL, "");
		}

		public static void SetApplicationServerURL(string url)
		{
			PlayerPrefs.SetString(KEY_APPLICATION_SERVER_URL, url);
		}

		/// <summary>The server set last, or SystemDefine's default when none was set.</summary>
		public static string GetApplicationServerURL()
		{
			return PlayerPrefs.GetString(KEY_APPLICATION_SERVER_URL, Wizard.SystemDefine._applicationServerUrl);
		}
	}
}
