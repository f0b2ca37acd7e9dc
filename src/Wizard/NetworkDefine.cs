namespace Wizard
{
	/// <summary>Values the server and the client agree on.</summary>
	public static class NetworkDefine
	{
		/// <summary>The kinds of battle the server runs.</summary>
		public enum ServerBattleType
		{
			None,
			Room,
			RoomTwoPick,
			Gathering,
		}

		/// <summary>Parts of the game the server can close for maintenance.</summary>
		public enum MAINTENANCE_TYPE
		{
			NONE,
			ROOM_FORMAT_CROSSOVER,
		}
	}
}
