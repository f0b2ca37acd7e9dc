// Stand-in for the game's battle engine (not the real engine): the step that does nothing.
namespace Wizard.Battle.View.Vfx
{
	public class NullVfx : VfxBase
	{
		private static readonly NullVfx _instance = new NullVfx();

		public static NullVfx GetInstance()
		{
			return _instance;
		}
	}
}
