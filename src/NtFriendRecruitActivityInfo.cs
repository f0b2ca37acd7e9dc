/// <summary>The friend recruit activity: the recruited players and the rewards.</summary>
public class NtFriendRecruitActivityInfo
{
	/// <summary>A recruited player, shown with a small emblem and rank icon.</summary>
	public class FRPlayerInfo
	{
		public long EmblemId;
		public int Rank;
	}

	public class FRRewardInfo
	{
		public int RewardType;
		public long RewardUserGoodsId;
		public int RewardNumber;
	}
}
