// Stand-in for the game's battle engine (not the real engine): loads an effect (a blank object) and hands it over.
using System;
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
	public class WaitLoadEffectAndSetSeVfx : VfxBase
	{
		private readonly string _effectName;
		private readonly Action<GameObject> _onLoaded;

		public WaitLoadEffectAndSetSeVfx(string effectName, string seName, Action<GameObject> onLoaded)
		{
			_effectName = effectName;
			_onLoaded = onLoaded;
		}

		public override void Play()
		{
			_onLoaded(new GameObject(_effectName));
		}
	}
}
