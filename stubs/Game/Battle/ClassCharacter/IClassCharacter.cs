// Stand-in for the game's battle engine (not the real engine): a class (leader) character on the field.
namespace Wizard.Battle.Player.ClassCharacter
{
	public interface IClassCharacter
	{
		void ChangeFace(ClassCharaPrm.FaceType face);
	}
}
