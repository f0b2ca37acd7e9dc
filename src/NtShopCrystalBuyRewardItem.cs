/*
 * Shows one tier of a cumulative purchase or consume reward: the icon, the reward list, the
 * threshold amount and a claim button whose state follows receive_status. isPurchase picks the
 * amount text. It also picks the claim task: PurchaseActivityReceiveTask with the purchase
 * activity id, or ConsumeRewardReceiveTask with the consume activity id from the NtShopCrystalBuy
 * singleton. On success the button is disabled and receive_status is set to 2 in the shared
 * rewardInfo, so a later redraw shows the reward as claimed.
 */
using UnityEngine;
using System.Collections.Generic;
using Wizard;
using Reward = Wizard.Scripts.Network.Data.TaskData.Arena.Reward;

/// <summary>
/// 累计充值/消费奖励条目
/// </summary>
public class NtShopCrystalBuyRewardItem : MonoBehaviour
{
	public UITexture TexItem;
	public UILabel TxtName;
	public UILabel TxtMoney;
	public GameObject BtnGet;

	/// <summary>
	/// rewardList must hold at least one entry, since entry 0 is read for both the icon and the
	/// text. The icon uses reward_img (with ".png" removed) when present, otherwise the first
	/// reward's type.
	/// </summary>
	public void UpdateUI (int money, PurchaseRewardTask.PurchaseDetail.rewardInfo rewardInfo, bool isPurchase = true)
	{
		List<Reward> rewards = rewardInfo.rewardList;
		string rewardImg = rewardInfo.reward_img;
		// The default size is 172×172. Sleeves are 131 wide, degrees 200×50 and skins 200×164.
		int width = 172;
		int height = 172;
		if (string.IsNullOrEmpty (rewardImg)) {
			switch (rewards [0].UserGoodsData.GoodsType) {
			case UserGoods.Type.Sleeve:
				UIManager.GetInstance ().getUIBase_CardManager ().SetSleeveTexture (TexItem, rewards [0].UserGoodsData.Id);
				width = 131;
				break;
			case UserGoods.Type.Emblem:
				Data.Master.EmblemMgr.SetEmblemTextureOrMaterial (TexItem, rewards [0].UserGoodsData.Id, PlayerStaticData.EmblemTexSize.M, null);
				break;
			case UserGoods.Type.Degree:
				Data.Master.DegreeMgr.SetDegreeTextureOrMaterial (TexItem, (int)rewards [0].UserGoodsData.Id, PlayerStaticData.DegreeTexSize.M, null);
				width = 200;
				height = 50;
				break;
			case UserGoods.Type.Skin:
				TexItem.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture> (Cute.Toolbox.ResourcesManager.GetAssetTypePath (rewards [0].UserGoodsData.Id.ToString (), Cute.ResourcesManager.AssetLoadPathType.ClassCharaSkinThumbnail, true), true, false);
				TexItem.material = null;
				width = 200;
				height = 164;
				break;
			default:
				TexItem.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture> (Cute.Toolbox.ResourcesManager.GetAssetTypePath (rewards [0].UserGoodsData.ThumbnailNt, Cute.ResourcesManager.AssetLoadPathType.Item, true), true, false);
				TexItem.material = null;
				break;
			}
		} else {
			TexItem.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture> (Cute.Toolbox.ResourcesManager.GetAssetTypePath (rewardImg.Replace (".png", ""), Cute.ResourcesManager.AssetLoadPathType.NtActivity, true), true, false);
			TexItem.material = null;
		}
		TexItem.width = width;
		TexItem.height = height;

		Reward reward = rewards [0];
		string rewardText = string.Format ("{0}×{1}", reward.UserGoodsData.Name, reward.num);
		for (int i = 1; i < rewards.Count; i++) {
			reward = rewards [i];
			// Rewards are joined with "+", for example "A×1+B×2".
			rewardText = string.Format ("{0}+{1}×{2}", rewardText, reward.UserGoodsData.Name, reward.num);
		}
		TxtName.text = rewardText;
		if (isPurchase) {
			TxtMoney.text = Data.SystemText.Get ("Nt_Shop_064", new string[] { money.ToString () });
		} else {
			TxtMoney.text = Data.SystemText.Get ("Nt_consume_004", new string[] { money.ToString () });
		}

		UIButton btn = BtnGet.GetComponent<UIButton> ();
		UILabel txtBtn = BtnGet.transform.GetChild (0).GetComponent<UILabel> ();
		// A receive_status of 1 means claimable. 0 shows the claim label greyed out, and any other
		// value shows the claimed label.
		if (rewardInfo.receive_status == 1) {
			// 可领取
			btn.enabled = true;
			btn.SetState (UIButtonColor.State.Normal, true);
			btn.defaultColor = Color.white;
			txtBtn.color = Color.white;
			txtBtn.text = Data.SystemText.Get ("Nt_Shop_067");
			// Assigning with = replaces any earlier handler on this reused button.
			UIEventListener.Get (BtnGet).onClick = (GameObject go) => {
				if (isPurchase) {
					GameMgr.GetIns ().GetSoundMgr ().PlaySe (Se.TYPE.SYS_BTN_DECIDE);
					PurchaseActivityReceiveTask purchaseTask = new PurchaseActivityReceiveTask ();
					purchaseTask.SetParameter (PurchaseRewardTask.DetailData.purchaseActivityInfo.activity_id, money);
					StartCoroutine (Cute.Toolbox.NetworkManager.Connect (purchaseTask, (Cute.NetworkTask.ResultCode code) => {
						btn.enabled = false;
						btn.SetState (UIButtonColor.State.Disabled, true);
						UIEventListener.Get (BtnGet).onClick = null;
						rewardInfo.receive_status = 2;
						txtBtn.text = Data.SystemText.Get ("Mail_0021");
						txtBtn.color = Color.gray;
					}, null, null, true, false, true, true));
					return;
				}
				GameMgr.GetIns ().GetSoundMgr ().PlaySe (Se.TYPE.SYS_BTN_DECIDE);
				ConsumeRewardReceiveTask consumeTask = new ConsumeRewardReceiveTask ();
				consumeTask.SetParameter (NtShopCrystalBuy.GetInstance ().consumeRewardTask.consumeInfo.activity_id, money);
				StartCoroutine (Cute.Toolbox.NetworkManager.Connect (consumeTask, (Cute.NetworkTask.ResultCode code) => {
					btn.enabled = false;
					btn.SetState (UIButtonColor.State.Disabled, true);
					UIEventListener.Get (BtnGet).onClick = null;
					rewardInfo.receive_status = 2;
					txtBtn.text = Data.SystemText.Get ("Mail_0021");
					txtBtn.color = Color.gray;
				}, null, (int errorCode) => {
					// Only these three error codes open an error dialog here; other codes get no
					// handling in this callback.
					if (errorCode == 99600 || errorCode == 99601 || errorCode == 99602) {
						ErrorDialog.Dialog.Create (errorCode);
					}
				}, true, false, true, true));
			};
			return;
		}
		// 未达成或已领取
		btn.enabled = false;
		btn.SetState (UIButtonColor.State.Disabled, true);
		txtBtn.color = Color.gray;
		if (rewardInfo.receive_status == 0) {
			txtBtn.text = Data.SystemText.Get ("Nt_Shop_067");
		} else {
			txtBtn.text = Data.SystemText.Get ("Mail_0021");
		}
		// The handler is cleared so a row redrawn as not claimable cannot send a claim.
		UIEventListener.Get (BtnGet).onClick = null;
	}
}
