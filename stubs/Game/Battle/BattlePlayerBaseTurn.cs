// Stand-in for the game's battle engine (not the real engine): the player's turns so far.
public partial class BattlePlayerBase
{
	public int Turn { get; set; }
}
