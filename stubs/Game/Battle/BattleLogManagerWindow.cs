// Stand-in for the game's battle engine (not the real engine): the battle log window lists each
// entry of the log on a row item; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using Wizard.Battle.UI;

public partial class BattleLogManager
{
	/// <summary>The log shown last, or null before any.</summary>
	public BattleLogWindow.BattleLogType? ShownLogType { get; private set; }

	/// <summary>The rows of the window shown last.</summary>
	public List<BattleLogInfoItem> ShownItems { get; } = new List<BattleLogInfoItem>();

	public void ShowLog(BattleLogWindow.BattleLogType type)
	{
		ShownLogType = type;
		ShownItems.Clear();
		for (int i = 0; i < Entries.Count; i++)
		{
			var item = new GameObject("BattleLogInfoItem").AddComponent<BattleLogInfoItem>();
			item.SetDescValue(Entries[i], (i + 1).ToString());
			item.SetActiveSepatator(i > 0);
			ShownItems.Add(item);
		}
	}
}
