// Stand-in for the game's battle engine (not the real engine): a player's class (leader) card.
public partial class ClassBattleCardBase : BattleCardBase
{
	public ClassBattleCardBase(Wizard.CardParameter baseParameter, BattlePlayerBase selfBattlePlayer, int index)
		: base(baseParameter, selfBattlePlayer, index)
	{
	}
}
