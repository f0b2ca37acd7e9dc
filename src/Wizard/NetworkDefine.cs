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
			Free,
		}

		/// <summary>Parts of the game the server can close for maintenance (maintenance_list of the home screen's reply).</summary>
		public enum MAINTENANCE_TYPE
		{
			NONE = 0,
			FREEBATTLE_ROTATION,
			FREEBATTLE_UNLIMITED,
			FREEBATTLE_PREROTATION,
			FREEBATTLE_CROSSOVER,
			RANKBATTLE_ROTATION,
			RANKBATTLE_UNLIMITED,
			RANKBATTLE_CROSSOVER,
			ROOM_ROTATION,
			ROOM_ALL_MAINTENANCE,
			ROOM_WATCHING_MAINTENANCE,
			PRACTICE_PUZZLE,
			ROOM_FORMAT_CROSSOVER,
			ROOM_BATTLE_MAINTENANCE,
			ROOM_TWOPICK_MAINTENANCE,
			DECK_MAINTENANCE,
		}
	}
}
