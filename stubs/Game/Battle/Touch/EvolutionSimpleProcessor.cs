// Stand-in for the game's battle engine (not the real engine): the touch step that evolves a card.
namespace Wizard.Battle.Touch
{
	public class EvolutionSimpleProcessor : SimpleProcessorBase
	{
		public EvolutionSimpleProcessor(BattleManagerBase battleMgr, BattleCardBase card) : base(battleMgr, card)
		{
		}
	}
}
