// Stand-in for the game's battle engine (not the real engine): the loading step that does nothing.
namespace Wizard.Battle.View.Vfx
{
	public class NullVfxWithLoading : VfxWithLoading
	{
		private static readonly NullVfxWithLoading _instance = new NullVfxWithLoading();

		public static NullVfxWithLoading GetInstance()
		{
			return _instance;
		}
	}
}
