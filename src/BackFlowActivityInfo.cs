using System.Collections.Generic;

/// <summary>The returning player activity: one entry a day, each with its missions and rewards.</summary>
public class BackFlowActivityInfo
{
	public class BFMissionInfo
	{
		public string name;
		public int finishProcess;
		public int needProcess;
	}

	public class BFRewardInfo
	{
		public int rewardType;
		public long RewardUserGoodsId;
		public int rewardNumber;
	}

	public class BFDayInfo
	{
		public int id;
		public bool isFinish;
		public string rewardDes;
		public List<BFMissionInfo> missionList = new List<BFMissionInfo>();
		public List<BFRewardInfo> rewardList = new List<BFRewardInfo>();
	}

	public string bgTextureName;
	public string charactId;
	/// <summary>The day the player has reached; the day selector opens on it.</summary>
	public int accumulativeDays;
	public List<BFDayInfo> dayInfoList = new List<BFDayInfo>();
}
