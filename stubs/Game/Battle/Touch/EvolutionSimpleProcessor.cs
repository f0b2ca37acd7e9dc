// Stand-in for the game's battle engine (not the real engine): the touch step that evolves a card.
// The card evolves at once if the battle lets it (no evolve skill asks for a target here); the
// evolve choice ends either way.
namespace Wizard.Battle.Touch
{
	public class EvolutionSimpleProcessor : SimpleProcessorBase
	{
		public EvolutionSimpleProcessor(BattleManagerBase battleMgr, BattleCardBase card) : base(battleMgr, card)
		{
		}

		public override void Process()
		{
			BattleMgr.BattlePlayer.PlayerBattleView._isEvolutionSkillSelect = false;
			if (BattleMgr.CanEvolve(Card))
			{
				BattleMgr.Evolve(Card);
			}
		}
	}
}
