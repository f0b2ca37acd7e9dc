using UnityEngine;
using Wizard;

/// <summary>One step of a reward list: its caption, its first reward and whether it was got.</summary>
public class PurchaseRewardItem : MonoBehaviour
{
	public UILabel _labelTitle;
	public UILabel _labelReward;
	public GameObject _getMark;

	/// <summary>Title of the detail dialog a tap on the item opens, instead of the goods name.</summary>
	public string DetailDialogTitleOverride { get; set; }

	/// <summary>The text id of the detail dialog's special note, when the item has one.</summary>
	public string NtSpecialDialogText { get; set; }

	public PurchaseRewardInfo RewardInfo { get; private set; }

	/// <summary>Shows or hides the reward's count.</summary>
	public void ItemNumVisible(bool isVisible)
	{
		MonoUtils.SetActive(_labelReward, isVisible);
	}
	public GameObject CardObj { get; private set; }

	/// <summary>Shows rewardInfo; cardObj is the card object of a card reward, else null.</summary>
	public void SetUserGoods(PurchaseRewardInfo rewardInfo, bool useLargeDetailDialog, GameObject cardObj, bool isPaging)
	{
		RewardInfo = rewardInfo;
		CardObj = cardObj;
		_labelTitle.text = rewardInfo.PurchaseNthText;
		ShopCommonRewardInfo reward = rewardInfo.RewardInfoList[0];
		_labelReward.text = new UserGoods((UserGoods.Type)reward.Type, reward.UserGoodsId).Name + "×" + reward.Num;
		_getMark.SetActive(rewardInfo.IsGet);
		if (cardObj != null) {
			cardObj.transform.parent = transform;
			cardObj.SetActive(true);
		}
	}
}
