// Stand-in for the game's battle engine (not the real engine): locks card touches from Play until End.
namespace Wizard.Battle.View.Vfx
{
	public class CanNotTouchCardVfx : VfxBase
	{
		/// <summary>How many locks are held now.</summary>
		public static int LockCount { get; private set; }

		private bool _locked;

		public CanNotTouchCardVfx(bool isLockHand, bool isLockField)
		{
		}

		public override void Play()
		{
			_locked = true;
			LockCount++;
		}

		public void End(bool isForce)
		{
			if (_locked)
			{
				_locked = false;
				LockCount--;
			}
			IsEnd = true;
		}
	}
}
