using UnityEngine;

/// <summary>Flags kept on the device; a flag never set reads its default: -1 for the protocol flag, 0 otherwise.</summary>
public static class PlayerPrefsWrapper
{
	public const string NT_IS_PC_PROTOCOL = "NT_IS_PC_PROTOCOL";
	/// <summary>Ask before a follower evolves.</summary>
	public const string CONFIRM_EVOLVE = "CONFIRM_EVOLVE";
	public const string NT_IS_CHECK_PERMISSION = "NT_IS_CHECK_PERMISSION";
	/// <summary>All sound muted by the player.</summary>
	public const string SOUND_MUTE = "SOUND_MUTE";
	/// <summary>0 undecided, -1 turned off, 1 on, 3 decided off for a device that is not low-end.</summary>
	public const string NT_SIMPLE_BATTLE_EFFECT = "NT_SIMPLE_BATTLE_EFFECT";
	public const string NT_FIRST_SETTING_BASE = "NT_FIRST_SETTING_BASE";
	public const string NT_SCENARIO_EFFECT = "NT_SCENARIO_EFFECT";
	/// <summary>Scenario messages go on by themselves; off unless set.</summary>
	public const string AUTO_MESSAGE = "AUTO_MESSAGE";
	public const string SHOW_LEADER_ANIMATION = "SHOW_LEADER_ANIMATION";
	public const string LAST_BATTLE_IS_TRIALDECK = "LAST_BATTLE_IS_TRIALDECK";
	public const string LAST_BATTLE_IS_DEFDECK = "LAST_BATTLE_IS_DEFDECK";
	public const string SIMPLE_STAGE = "SIMPLE_STAGE";
	public const string COLOSSEUM_PUBLISHED_SETTING = "COLOSSEUM_PUBLISHED_SETTING";
	public const string COMPETITION_PUBLISHED_SETTING = "COMPETITION_PUBLISHED_SETTING";
	public const string IS_COPY_SLEEVE_AND_SKIN = "IS_COPY_SLEEVE_AND_SKIN";
	public const string IS_COPY_SUBCLASS_CARDS = "IS_COPY_SUBCLASS_CARDS";
	/// <summary>The pack last bought, and the last bought of packs that have an additional pack; -1 when none.</summary>
	public const string LAST_PURCHASE_PACK_ID = "LAST_PURCHASE_PACK_ID";
	public const string LAST_PURCHASE_PACK_ID_IN_EXIST_ADDITIONALPACK = "LAST_PURCHASE_PACK_ID_IN_EXIST_ADDITIONALPACK";
	/// <summary>Whether bought packs open at once without the opening.</summary>
	public static readonly PrefKey CARDPACK_CARD_AUTO_OPEN = new PrefKey("CARDPACK_CARD_AUTO_OPEN");

	/// <summary>Stage clear IDs, stored as longs.</summary>
	public const string STAGE_CLEAR_ID_LIST = "STAGE_CLEAR_ID_LIST";
	/// <summary>The same list as stored before, as ints.</summary>
	public const string COMPETITION_JOIN_BUTTON_LATEST_ID = "COMPETITION_JOIN_BUTTON_LATEST_ID";
	// The last gathering's settings, kept for the next one.
	public const string GATHERING_MAX_MEMBER = "GATHERING_MAX_MEMBER";
	public const string GATHERING_FORMAT = "GATHERING_FORMAT";
	public const string GATHERING_BATTLE_STYLE = "GATHERING_BATTLE_STYLE";
	public const string GATHERING_BATTLE_TYPE = "GATHERING_BATTLE_TYPE";
	public const string GATHERING_BATTLE_TORNAMENT_TYPE = "GATHERING_BATTLE_TORNAMENT_TYPE";
	public const string GATHERING_IS_RESET = "GATHERING_IS_RESET";
	public const string GATHERING_OWNER_ENTRY_BATTLE = "GATHERING_OWNER_ENTRY_BATTLE";
	public const string GATHERING_WATCH_SETTING = "GATHERING_WATCH_SETTING";
	public const string GATHERING_BATTLE_HOUR = "GATHERING_BATTLE_HOUR";
	public const string GATHERING_IS_ENTRY_DECK_ONLY = "GATHERING_IS_ENTRY_DECK_ONLY";

	// The last room match settings, kept for the next room.
	public const string ROOM_MATCH_FORMAT = "ROOM_MATCH_FORMAT";
	public const string LAST_ROOM_MATCH_RULE = "LAST_ROOM_MATCH_RULE";
	public const string LAST_ROOM_MATCH_RULE_2PICK = "LAST_ROOM_MATCH_RULE_2PICK";
	public const string LAST_ROOM_MATCH_FORMAT_2PICK = "LAST_ROOM_MATCH_FORMAT_2PICK";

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

	public static readonly PrefKey CLASS_SELECTION_CN = new PrefKey("CLASS_SELECTION_CN");
	public static readonly PrefKey LAST_ENTRY_DATE = new PrefKey("LAST_ENTRY_DATE");
	public static readonly PrefKey ENABLE_PUSH_NOTIFICATION = new PrefKey("ENABLE_PUSH_NOTIFICATION");

	/// <summary>The name a setting is saved under.</summary>
	public class PrefKey
	{
		public readonly string Key;

		public PrefKey(string key)
		{
			Key = key;
		}
	}

	public const string IS_SKIP_CLEARED_STORY_BATTLE = "IS_SKIP_CLEARED_STORY_BATTLE";
	public const string MOVIE_SUBTITLES = "MOVIE_SUBTITLES";
	public const string LAST_BATTLE_DECK_ID = "LAST_BATTLE_DECK_ID";
	public const string LAST_SELECT_DECK_FORMAT = "LAST_SELECT_DECK_FORMAT";
	/// <summary>Set for a user who started after the format change; off unless set.</summary>
	public const string FIRST_TIPS_AFTER_ROTATION_USER_FLAG = "FIRST_TIPS_AFTER_ROTATION_USER_FLAG";
	/// <summary>Set once the first-time deck guide of the card menu is done; off unless set.</summary>
	public const string NT_DECK_CARD_FIRST_TIPS_GUIDE = "NT_DECK_CARD_FIRST_TIPS_GUIDE";

	public static int GetValue(string key)
	{
		return PlayerPrefs.GetInt(key, key == NT_IS_PC_PROTOCOL || key == LAST_PURCHASE_PACK_ID || key == LAST_PURCHASE_PACK_ID_IN_EXIST_ADDITIONALPACK ? -1 : 0);
	}

	/// <summary>A switch kept under key; off unless set.</summary>
	public static bool GetValue(PrefKey key)
	{
		return PlayerPrefs.GetInt(key.Key, 0) == 1;
	}

	public static void SetValue(PrefKey key, bool value)
	{
		PlayerPrefs.SetInt(key.Key, value ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static void SetValue(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	/// <summary>A switch on the device; on unless set off (the first setting and first-time guide flags: off unless set).</summary>
	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key, key == NT_FIRST_SETTING_BASE || key == FIRST_TIPS_AFTER_ROTATION_USER_FLAG || key == NT_DECK_CARD_FIRST_TIPS_GUIDE || key == AUTO_MESSAGE ? 0 : 1) == 1;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
		PlayerPrefs.Save();
	}
}
