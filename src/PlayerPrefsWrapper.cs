using UnityEngine;

/// <summary>Flags kept on the device; a flag never set reads -1.</summary>
public static class PlayerPrefsWrapper
{
	public const string NT_IS_PC_PROTOCOL = "NT_IS_PC_PROTOCOL";
	public const string NT_IS_CHECK_PERMISSION = "NT_IS_CHECK_PERMISSION";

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
