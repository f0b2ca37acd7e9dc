// Stand-in for the battle engine's answers about what a card's play does (not the real engine):
// the leader life the play costs, as the card's parameters give it.
namespace Wizard
{
	public static class AIPlayOnSkillUtility
	{
		public static int GetLifePenaltyOnPlay(BattleCardBase card, EnemyAI ai)
		{
			return card == null ? 0 : card.BaseParameter.PlayLifeCost;
		}
	}
}
