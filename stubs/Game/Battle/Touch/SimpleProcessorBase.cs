// Stand-in for the game's battle engine (not the real engine): a touch step that acts on one card.
// The touch control runs it as soon as it is registered.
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

		/// <summary>The step's work on its card; a step with none stood in for does nothing.</summary>
		public virtual void Process()
		{
		}
	}
}
