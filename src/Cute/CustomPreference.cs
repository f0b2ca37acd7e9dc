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

		public static void SetScemeMode(string scheme)
		{
			PlayerPrefs.SetString(KEY_SCHEME, scheme);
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
