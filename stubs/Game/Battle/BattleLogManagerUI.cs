// Stand-in for the game's battle UI (not the real UI): the battle log screen, which makes the rows
// that card details list as buffs.
using UnityEngine;

namespace Wizard.Battle.UI
{
	public class BattleLogManager
	{
		private static BattleLogManager _instance = new BattleLogManager();

		/// <summary>The log row selected last; null when none.</summary>
		public BattleLogItem _clickSubLogItem;

		public static BattleLogManager GetInstance()
		{
			return _instance;
		}

		public static BattleLogItem CreateBuffLogItem(BattleCardBase card, BattleCardBase logCard, bool isCopied, bool? isPlayer, bool isReserveToken, BattleLogItem.CardTextureOption option)
		{
			BattleLogItem item = new GameObject("BuffLogItem").AddComponent<BattleLogItem>();
			item.Setup(logCard, isCopied, isPlayer ?? card.IsPlayer, option);
			return item;
		}
	}
}
