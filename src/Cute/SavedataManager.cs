using UnityEngine;

namespace Cute
{
	/// <summary>
	/// Saved settings of the device, kept in PlayerPrefs. The keys PlayerSaveDataBindViewID_NT
	/// names are saved per account: the signed-in viewer id is appended to them.
	/// </summary>
	public class SavedataManager
	{
		public string GetString(string key, string defaultValue)
		{
			key += PlayerSaveDataBindViewID_NT.GetViewIdStr(key);
			return PlayerPrefs.GetString(key, defaultValue);
		}

		public void SetString(string key, string value)
		{
			key += PlayerSaveDataBindViewID_NT.GetViewIdStr(key);
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}

		public int GetInt(string key, int defaultValue)
		{
			key += PlayerSaveDataBindViewID_NT.GetViewIdStr(key);
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public void SetInt(string key, int value)
		{
			key += PlayerSaveDataBindViewID_NT.GetViewIdStr(key);
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}

		public void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}

		public void DeleteKey(string key)
		{
			key += PlayerSaveDataBindViewID_NT.GetViewIdStr(key);
			PlayerPrefs.DeleteKey(key);
			PlayerPrefs.Save();
		}
	}
}
