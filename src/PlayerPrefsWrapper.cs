using UnityEngine;

/// <summary>Flags kept on the device; a flag never set reads -1.</summary>
public static class PlayerPrefsWrapper
{
	public const string NT_IS_PC_PROTOCOL = "NT_IS_PC_PROTOCOL";
	public const string NT_IS_CHECK_PERMISSION = "NT_IS_CHECK_PERMISSION";

	/// <summary>Stage clear IDs, stored as longs.</summary>
	public const string STAGE_CLEAR_ID_LIST = "STAGE_CLEAR_ID_LIST";
	/// <summary>The same list as stored before, as ints.</summary>
	public const string OLD_STAGE_CLEAR_ID_LIST = "STAGE_CLEAR_ID_LIST_INT";

	/// <summary>Moves the old int list of stage clear IDs to the long list, once; nothing when no old list is left.</summary>
	public static void ConvertOldStageIdListToNewStageIdList()
	{
		string old = PlayerPrefs.GetString(OLD_STAGE_CLEAR_ID_LIST, "");
		if (old.Length == 0) {
			return;
		}
		string[] ids = old.Split(',');
		for (int i = 0; i < ids.Length; i++) {
			ids[i] = ((long)int.Parse(ids[i])).ToString();
		}
		PlayerPrefs.SetString(STAGE_CLEAR_ID_LIST, string.Join(",", ids));
		PlayerPrefs.DeleteKey(OLD_STAGE_CLEAR_ID_LIST);
		PlayerPrefs.Save();
	}

	public static int GetValue(string key)
	{
		return PlayerPrefs.GetInt(key, -1);
	}

	public static void SetValue(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
