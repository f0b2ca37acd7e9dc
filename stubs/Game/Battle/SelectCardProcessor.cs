// Stand-in for the game's battle engine (not the real engine): the touch step that selects a card to look at.
public class SelectCardProcessor
{
	public BattleCardBase Card { get; private set; }

	public SelectCardProcessor(BattleManagerBase battleMgr, BattleCardBase card, InputMgr inputMgr, bool isPressed)
	{
		Card = card;
	}
}
