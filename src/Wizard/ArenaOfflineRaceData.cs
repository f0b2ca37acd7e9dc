namespace Wizard
{
	/// <summary>The offline race (visitor event) state.</summary>
	public class ArenaOfflineRaceData
	{
		/// <summary>The server's message for the last failed sign-up, or "".</summary>
		public string SignUpTaskBackMsg = "";
	}
}
