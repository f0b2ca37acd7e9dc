namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The arenas' state as the server last sent it.</summary>
		public static ArenaData ArenaData { get; } = new ArenaData();
	}
}
