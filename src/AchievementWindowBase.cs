using UnityEngine;
using Wizard.Bingo;

/// <summary>A row of an achievement list; the bingo side bar shows a line reward in it.</summary>
public class AchievementWindowBase : MonoBehaviour
{
	[SerializeField]
	private UILabel _titleLabel;
	[SerializeField]
	private UITexture _rewardIcon;
	[SerializeField]
	private UILabel _rewardNumLabel;
	[SerializeField]
	private GameObject _clearMark;
	[SerializeField]
	private GameObject _line;

	/// <summary>The reward for lineNum lines; isShowLine draws the divider under the row.</summary>
	public void SetBingoSideBarRewards(int lineNum, BingoDrawTask.RewardData reward, bool isCleared, bool isShowLine, ResourceHandler resourceHandler)
	{
		_titleLabel.text = Wizard.Data.SystemText.Get("Bingo_0003", lineNum);
		_rewardNumLabel.text = reward.RewardNum.ToString();
		ReceiveReward.SetTexture((Wizard.UserGoods.Type)reward.RewardType, _rewardIcon, resourceHandler);
		_clearMark.SetActive(isCleared);
		_line.SetActive(isShowLine);
	}
}
