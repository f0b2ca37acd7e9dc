// Stand-in for the game's battle engine (not the real engine): a step that runs an action.
using System;

namespace Wizard.Battle.View.Vfx
{
	public class InstantVfx : VfxBase
	{
		private readonly Action _action;

		private InstantVfx(Action action)
		{
			_action = action;
		}

		public static InstantVfx Create(Action action)
		{
			return new InstantVfx(action);
		}

		public override void Play()
		{
			_action();
		}
	}
}
