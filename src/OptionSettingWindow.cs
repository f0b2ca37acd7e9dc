using UnityEngine;

/// <summary>The option settings; here only the size of the battle's card detail.</summary>
public class OptionSettingWindow : MonoBehaviour
{
	public const string BATTLE_DETAIL_PANEL_SIZE = "BATTLE_DETAIL_PANEL_SIZE";

	/// <summary>The size the player picked for the battle's card detail, in percent; 100 until picked.</summary>
	public static float GetBattleDetailPanelSizePercent()
	{
		return PlayerPrefs.GetFloat(BATTLE_DETAIL_PANEL_SIZE, 100f);
	}
}
