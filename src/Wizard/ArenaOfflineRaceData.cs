namespace Wizard
{
	/// <summary>The offline race (visitor event) state.</summary>
	public class ArenaOfflineRaceData
	{
		public enum eOfflineRaceState
		{
			None,
			Entry,
			Doing,
			Finish,
		}

		/// <summary>The server's message for the last failed sign-up, or "".</summary>
		public string SignUpTaskBackMsg = "";

		public eOfflineRaceState RaceState;

		/// <summary>The race visitors sign up for.</summary>
		public int OfflineId;

		/// <summary>Time.realtimeSinceStartup when the times below were received.</summary>
		public float RemainTime;

		/// <summary>Seconds from RemainTime until the race starts.</summary>
		public int ToStartTime;

		/// <summary>Seconds from RemainTime until the race ends.</summary>
		public int ToEndTime;
	}
}
