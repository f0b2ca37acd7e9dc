// Stand-in for the game's battle engine (not the real engine): a player's class (leader) card.
public class ClassBattleCardBase : BattleCardBase
{
	public ClassBattleCardBase(CardBasePrm baseParameter, BattlePlayerBase selfBattlePlayer, int index)
		: base(baseParameter, selfBattlePlayer, index)
	{
	}
}
