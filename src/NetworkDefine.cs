/// <summary>Codes the server uses in its replies.</summary>
public static class NetworkDefine
{
	/// <summary>The modes the server can put into maintenance (maintenance_list of the home screen's reply).</summary>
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
		DECK_MAINTENANCE,
	}
}
