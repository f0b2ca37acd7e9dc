// Stand-in for the game's battle engine (not the real engine): whether a card can still move
// (be played or act): a card not dead can act; to be played, its cost must be within its side's PP
// unless the cost is ignored (a card of no side, as the AI's tokens, has no PP to check).
public partial class BattleCardBase
{
	public bool Movable(bool isPlay, bool isIgnoreCost)
	{
		return !IsDead && (!isPlay || isIgnoreCost || SelfBattlePlayer == null || Cost <= SelfBattlePlayer.Pp);
	}
}
