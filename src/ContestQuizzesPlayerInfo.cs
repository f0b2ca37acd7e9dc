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

	/// <summary>The player's picture, playerIconPic; a reward icon has none.</summary>
	public UnityEngine.Texture getIconTexture()
	{
		if (string.IsNullOrEmpty(playerIconPic)) {
			return null;
		}
		return ContestQuizzesManager.GetInstance().getContestQuizzesResTex(playerIconPic);
	}

	/// <summary>The share of votes as a percentage, e.g. rate 12.5 as "12.5%".</summary>
	public string getRate()
	{
		return rate.ToString("0.#") + "%";
	}
}
