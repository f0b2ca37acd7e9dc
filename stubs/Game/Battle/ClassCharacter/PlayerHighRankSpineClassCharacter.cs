// Stand-in for the game's battle engine (not the real engine): the player's own high-rank class character.
namespace Wizard.Battle.Player.ClassCharacter
{
	public class PlayerHighRankSpineClassCharacter : HighRankSpineClassCharacter
	{
		public PlayerHighRankSpineClassCharacter() : base(true)
		{
		}
	}
}
