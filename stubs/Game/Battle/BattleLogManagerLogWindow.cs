// Stand-in for the game's battle engine (not the real engine): the log window and the rows that card
// details list as buffs.
using UnityEngine;

public partial class BattleLogManager
{
	private GameObject m_LogWindow;

	public GameObject _logWindow
	{
		get { return m_LogWindow != null ? m_LogWindow : (m_LogWindow = new GameObject("LogWindow")); }
	}

	/// <summary>The log row selected last; null when none.</summary>
	public BattleLogItem _clickSubLogItem;

	public static BattleLogItem CreateBuffLogItem(BattleCardBase card, BattleCardBase logCard, bool isCopied, bool? isPlayer, bool isReserveToken, BattleLogItem.CardTextureOption option)
	{
		BattleLogItem item = new GameObject("BuffLogItem").AddComponent<BattleLogItem>();
		item.Setup(logCard, isCopied, isPlayer ?? card.IsPlayer, option);
		return item;
	}
}
