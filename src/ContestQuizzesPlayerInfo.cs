using Wizard;

/// <summary>A player who can be voted for, with the share of votes (rate) and its icon.</summary>
public class ContestQuizzesPlayerInfo
{
	/// <summary>Reward icons show a goods; any other value shows the picture player_icon_pic names.</summary>
	public enum PlayerIconType
	{
		Reward = 1,
	}

	public int id;
	public int playerId;
	public string playerName;
	public string playerDesc;
	public float rate;
	public PlayerIconType playerIconType;
	public string playerIconPic;
	public PurchaseRewardInfo rewardInfo;
	public ShopCommonRewardInfo shopInfo;
}
