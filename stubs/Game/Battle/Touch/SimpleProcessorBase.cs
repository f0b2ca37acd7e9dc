// Stand-in for the game's battle engine (not the real engine): a touch step that acts on one card.
namespace Wizard.Battle.Touch
{
	public abstract class SimpleProcessorBase
	{
		public BattleManagerBase BattleMgr { get; private set; }
		public BattleCardBase Card { get; private set; }

		protected SimpleProcessorBase(BattleManagerBase battleMgr, BattleCardBase card)
		{
			BattleMgr = battleMgr;
			Card = card;
		}
	}
}
