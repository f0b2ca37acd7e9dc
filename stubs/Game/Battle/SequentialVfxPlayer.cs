// Stand-in for the game's battle engine (not the real engine): steps played in order.
namespace Wizard.Battle.View.Vfx
{
	public class SequentialVfxPlayer : ParallelVfxPlayer
	{
		public static new SequentialVfxPlayer Create(params VfxBase[] vfxs)
		{
			var player = new SequentialVfxPlayer();
			player.Vfxs.AddRange(vfxs);
			return player;
		}
	}
}
