// Stand-in for the game's battle engine (not the real engine): steps played together (here one after another).
using System.Collections.Generic;

namespace Wizard.Battle.View.Vfx
{
	public class ParallelVfxPlayer : VfxBase
	{
		public List<VfxBase> Vfxs { get; } = new List<VfxBase>();

		public static ParallelVfxPlayer Create(params VfxBase[] vfxs)
		{
			var player = new ParallelVfxPlayer();
			player.Vfxs.AddRange(vfxs);
			return player;
		}

		public void Register(VfxBase vfx)
		{
			Vfxs.Add(vfx);
		}

		public void Register<T>(T vfx) where T : VfxBase
		{
			Vfxs.Add(vfx);
		}

		/// <summary>Plays every step, also those a step registers while playing, then ends.</summary>
		public override void Play()
		{
			for (int i = 0; i < Vfxs.Count; i++)
			{
				Vfxs[i].Play();
			}
			IsEnd = true;
		}
	}
}
