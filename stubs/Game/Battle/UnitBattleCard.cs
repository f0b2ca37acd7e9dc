// Stand-in for the game's battle engine (not the real engine): a follower (unit) card, which can evolve.
public class UnitBattleCard : BattleCardBase
{
	public UnitBattleCard(Wizard.CardParameter baseParameter, BattlePlayerBase selfBattlePlayer, int index)
		: base(baseParameter, selfBattlePlayer, index)
	{
	}

	public void Evolution()
	{
		IsEvolution = true;
	}
}
