// Stand-in for the game's battle engine (not the real engine): loading steps, then main steps in order.
namespace Wizard.Battle.View.Vfx
{
	public class VfxWithLoadingSequential : VfxWithLoading
	{
		public static VfxWithLoadingSequential Create(params VfxBase[] mainVfxs)
		{
			var vfx = new VfxWithLoadingSequential();
			foreach (var each in mainVfxs)
			{
				vfx.MainVfx.Register(each);
			}
			return vfx;
		}

		public void RegisterToLoadingVfx(VfxBase vfx)
		{
			LoadingVfx.Register(vfx);
		}

		public void RegisterToMainVfx(VfxBase vfx)
		{
			MainVfx.Register(vfx);
		}

		public void RegisterVfxWithLoading(VfxWithLoading vfx)
		{
			LoadingVfx.Register(vfx.LoadingVfx);
			MainVfx.Register(vfx.MainVfx);
		}
	}
}
