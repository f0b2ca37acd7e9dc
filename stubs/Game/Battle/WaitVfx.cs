// Stand-in for the game's battle engine (not the real engine): a pause between steps; nothing is drawn, so it ends at once.
namespace Wizard.Battle.View.Vfx
{
	public class WaitVfx : VfxBase
	{
		public float Seconds { get; private set; }

		public static WaitVfx Create(float seconds)
		{
			return new WaitVfx { Seconds = seconds };
		}

		public override void Play()
		{
			IsEnd = true;
		}
	}
}
