// Stand-in for the game's battle engine (not the real engine): waits for a resource to load; resources load at once here.
namespace Wizard.Battle.View.Vfx
{
	public class WaitLoadResourceVfx : VfxBase
	{
		public WaitLoadResourceVfx(string path)
		{
		}

		public override void Play()
		{
			IsEnd = true;
		}
	}
}
