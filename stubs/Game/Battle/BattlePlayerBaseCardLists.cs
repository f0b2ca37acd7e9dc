// Stand-in for the game's battle engine (not the real engine): a player's leader and cards in
// play as one list, as the AI's attack simulation looks up who is still on the board.
using System.Collections.Generic;
using System.Linq;

public partial class BattlePlayerBase
{
	public List<BattleCardBase> ClassAndInPlayCardList
	{
		get { return (Class == null ? Enumerable.Empty<BattleCardBase>() : new BattleCardBase[] { Class }).Concat(InPlayCards).ToList(); }
	}
}
