// Stand-in for the game's battle engine (not the real engine): the touch step that fuses a hand card.
namespace Wizard.Battle.Touch
{
	public class FusionSimpleProcessor : SimpleProcessorBase
	{
		public SkillBase FusionSkill { get; private set; }

		public FusionSimpleProcessor(BattleManagerBase battleMgr, BattleCardBase card, SkillBase fusionSkill) : base(battleMgr, card)
		{
			FusionSkill = fusionSkill;
		}
	}
}
