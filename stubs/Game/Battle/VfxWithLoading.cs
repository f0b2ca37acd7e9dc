// Stand-in for the game's battle engine (not the real engine): a loading step, then a main step.
namespace Wizard.Battle.View.Vfx
{
	public class VfxWithLoading : VfxBase
	{
		public ParallelVfxPlayer LoadingVfx { get; } = ParallelVfxPlayer.Create();
		public ParallelVfxPlayer MainVfx { get; } = SequentialVfxPlayer.Create();

		public static VfxWithLoading Create(VfxBase mainVfx)
		{
			var vfx = new VfxWithLoading();
			vfx.MainVfx.Register(mainVfx);
			return vfx;
		}

		public override void Play()
		{
			LoadingVfx.Play();
			MainVfx.Play();
		}
	}
}
