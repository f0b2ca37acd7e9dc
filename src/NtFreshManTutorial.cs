using UnityEngine;

/// <summary>The novice helps, each switched on or off on the device.</summary>
public class NtFreshManTutorial
{
	public enum FreshManType
	{
		STORY,
		BATTLE_CLASS_TIP,
	}

	private static NtFreshManTutorial _instance;

	public static NtFreshManTutorial GetInstance()
	{
		if (_instance == null)
		{
			_instance = new NtFreshManTutorial();
		}
		return _instance;
	}

	private static string Key(FreshManType type)
	{
		return "NT_FRESHMAN_" + type;
	}

	/// <summary>Whether the novice help of this kind is on; off until switched on.</summary>
	public bool IsFreshMan(FreshManType type)
	{
		return PlayerPrefs.GetInt(Key(type), 0) == 1;
	}

	public void ToggleFreshman(FreshManType type, bool isOn)
	{
		PlayerPrefs.SetInt(Key(type), isOn ? 1 : 0);
	}
}
