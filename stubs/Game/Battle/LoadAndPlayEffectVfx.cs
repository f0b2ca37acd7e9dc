// Stand-in for the game's battle engine (not the real engine): loads an effect (a blank object) and plays it on a parent.
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
	public class LoadAndPlayEffectVfx : VfxWithLoading
	{
		public LoadAndPlayEffectVfx(string effectName, string seName, Transform parent, float delay)
		{
			GameObject effect = null;
			LoadingVfx.Register(new WaitLoadEffectAndSetSeVfx(effectName, seName, e => effect = e));
			MainVfx.Register(new PlayEffectAndSeVfx(() => effect, parent, false, false, false));
		}
	}
}
