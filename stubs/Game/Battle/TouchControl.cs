// Stand-in for the game's battle engine (not the real engine): a player's touches in battle.
public class TouchControl
{
	protected readonly BattleManagerBase _battleMgr;

	/// <summary>How many times a card selection was cancelled.</summary>
	public int SelectCancelCount { get; private set; }

	public TouchControl(BattleManagerBase battleMgr)
	{
		_battleMgr = battleMgr;
	}

	public void SelectCancelActCard()
	{
		SelectCancelCount++;
	}
}
