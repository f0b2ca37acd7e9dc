// Stand-in for the game's battle engine (not the real engine): plays a loaded effect; nothing is drawn.
using System;
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
	public class PlayEffectAndSeVfx : VfxBase
	{
		public PlayEffectAndSeVfx(Func<GameObject> effect, Transform parent, bool a, bool b, bool c)
		{
		}

		public PlayEffectAndSeVfx(Func<GameObject> effect, Func<Vector3> position, bool a, bool b)
		{
		}
	}
}
