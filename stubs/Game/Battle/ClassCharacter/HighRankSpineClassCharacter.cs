// Stand-in for the game's battle engine (not the real engine): a high-rank class character, whose figure has a back and a front.
namespace Wizard.Battle.Player.ClassCharacter
{
	public class HighRankSpineClassCharacter : ClassCharacterBase
	{
		public HighRankSpineClassCharacter(bool isPlayer) : base(isPlayer)
		{
		}
	}
}
