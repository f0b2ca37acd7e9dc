// Stand-in for the game's battle engine (not the real engine): a player and the opponent.
namespace Wizard
{
	public class BattlePlayerPair
	{
		public BattlePlayerBase Self { get; private set; }
		public BattlePlayerBase Opponent { get; private set; }

		public BattlePlayerPair(BattlePlayerBase self, BattlePlayerBase opponent)
		{
			Self = self;
			Opponent = opponent;
		}
	}
}
