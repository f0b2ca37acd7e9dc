namespace Wizard.Scripts.Network.Task.Arena
{
	/// <summary>The arena modes that pick the concrete arena tasks.</summary>
	public static class ArenaTaskMode
	{
		public const int MODE_TWOPICK = 2;
		public const int MODE_SEALED = 3;
	}
}
