// Stand-in for the game's battle engine (not the real engine): a visual step. Nothing is drawn;
// Play runs the step's work at once.
namespace Wizard.Battle.View.Vfx
{
	public class VfxBase
	{
		public virtual void Play()
		{
		}
	}
}
