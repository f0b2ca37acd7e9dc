namespace Wizard
{
	/// <summary>The signed-in player's figures as the server last sent them.</summary>
	public static class PlayerStaticData
	{
		public static int UserViewerID;
		public static string UserName = "";
		public static int UserCrystalCount;
		public static long UserCreateTime;
		public static int UserRankHigh;
		public static int UserBattlePointHigh;

		public static int UserRankHighAllFormat()
		{
			return UserRankHigh;
		}

		public static int UserBattlePointHighFormat()
		{
			return UserBattlePointHigh;
		}
	}
}
