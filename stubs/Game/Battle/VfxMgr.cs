// Stand-in for the game's battle engine (not the real engine): plays steps that must not wait in a queue.
namespace Wizard.Battle.View.Vfx
{
	public class VfxMgr
	{
		public void RegisterImmediateVfx<T>(T vfx) where T : VfxBase
		{
			vfx.Play();
		}
	}
}
