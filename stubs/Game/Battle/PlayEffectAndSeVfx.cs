// Stand-in for the game's battle engine (not the real engine): plays a loaded effect on a parent or
// at a place; nothing is drawn, the effect object is put there and shown.
using System;
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
	public class PlayEffectAndSeVfx : VfxBase
	{
		private readonly Func<GameObject> _effect;
		private readonly Transform _parent;
		private readonly Func<Vector3> _position;

		public PlayEffectAndSeVfx(Func<GameObject> effect, Transform parent, bool a, bool b, bool c)
		{
			_effect = effect;
			_parent = parent;
		}

		public PlayEffectAndSeVfx(Func<GameObject> effect, Func<Vector3> position, bool a, bool b)
		{
			_effect = effect;
			_position = position;
		}

		public override void Play()
		{
			GameObject effect = _effect();
			if (effect != null)
			{
				if (_parent != null)
				{
					effect.transform.SetParent(_parent, false);
				}
				else
				{
					effect.transform.position = _position();
				}
				effect.SetActive(true);
			}
			IsEnd = true;
		}
	}
}
