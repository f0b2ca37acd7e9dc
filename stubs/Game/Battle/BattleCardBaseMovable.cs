// Stand-in for the game's battle engine (not the real engine): whether a card can still move
// (be played or act). The stand-in has no play restrictions: a card not dead can.
public partial class BattleCardBase
{
	public bool Movable(bool isPlay, bool isIgnoreCost)
	{
		return !IsDead;
	}
}
