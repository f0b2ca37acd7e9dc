// Stand-in for the game's battle engine (not the real engine): the battle log window's kinds.
public class BattleLogWindow
{
	public enum BattleLogType
	{
		Battle,
		Card,
	}
}
