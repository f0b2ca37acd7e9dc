namespace Wizard
{
	/// <summary>
	/// The game's data: texts, the player's loaded data and the masters, each under its own nested
	/// class.
	/// </summary>
	public static partial class Data
	{
	}
}
