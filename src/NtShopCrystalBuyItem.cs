/*
 * Fills one crystal-shop row from an NtProduct and wires its buttons. A product whose id matches
 * the month card's goods_id gets the open-month-card button, which opens the month-card dialog.
 * Every other product gets the buy button, which opens either an NtShopNs dialog (when is_ns is
 * set) or a confirmation dialog that calls back StartPayment or CancelPayment. Crystal counts,
 * bonus and activity reward text come from PurchaseRewardTask.DetailData, keyed by product id.
 * init must run before any click, because every handler hides mainScript.AnimateObj while a dialog
 * is open and shows it again on close or cancel.
 */
using UnityEngine;
using System.Collections.Generic;
using NtUniSdk.Unity3d;
using Wizard;
using Reward = Wizard.Scripts.Network.Data.TaskData.Arena.Reward;
using GoodsInfo = Wizard.PurchaseRewardTask.PurchaseDetail.goods_info;

/// <summary>
/// 水晶商店中的单个商品
/// </summary>
public class NtShopCrystalBuyItem : MonoBehaviour
{
	public UISprite spIcon;
	public UISprite spIconSmall;
	public UILabel txtName;
	public UILabel txtNum;
	public UILabel txtDes;
	public UILabel txtPrice;
	public GameObject btnBuy;
	public GameObject btnOpenMonthCard;
	public UILabel txtOpenMonthCard;
	public UILabel txtActivityDes;
	public GameObject btnGoWebView;
	/// <summary>
	/// Set by updateItem and read by StartPayment, so payment always uses the product from the
	/// latest updateItem call.
	/// </summary>
	private NtProduct myProduct;
	private NtShopCrystalBuy mainScript;
	/// <summary>
	/// Prefab that CreateShopNs clones for each dialog it opens.
	/// </summary>
	public NtShopNs ntShopNs;

	public void init (NtShopCrystalBuy script)
	{
		mainScript = script;
	}

	public void updateItem (NtProduct product, int index, bool is_ns)
	{
		myProduct = product;
		// The month-card branch is chosen when the product id equals
		// MonthCardInfoTask.monthCardInfo.goods_id.
		if (MonthCardInfoTask.monthCardInfo.goods_id.Equals (myProduct.id)) {
			// 月卡
			btnBuy.SetActive (false);
			btnOpenMonthCard.SetActive (true);
			// Assigning with = replaces any handler left by an earlier updateItem, so a reused row
			// does not stack click handlers.
			UIEventListener.Get (btnOpenMonthCard).onClick = (GameObject go) => {
				DialogBase monthCardDialog = UIManager.GetInstance ().CreateShopMonthCard ();
				mainScript.AnimateObj.SetActive (false);
				monthCardDialog.OnClose = () => {
					mainScript.AnimateObj.SetActive (true);
				};
			};
			txtOpenMonthCard.text = Data.SystemText.Get ("Nt_Shop_084");
			MonthCardInfoTask.MonthCardInfo cardInfo = MonthCardInfoTask.monthCardInfo;
			int leftDays = cardInfo.left_days;
			// When leftDays is zero or more, the remaining days are shown (0 still shows "0"). A
			// negative value switches to describing what the card contains.
			if (leftDays >= 0) {
				txtDes.text = Data.SystemText.Get ("Nt_Shop_034", new string[] { "[F9C63D]" + leftDays.ToString () });
			} else {
				int giftCrystal = cardInfo.gift_crystal;
				int giftEther = cardInfo.gift_ether;
				int rewardDays = cardInfo.reward_days;
				int goldPerDay = cardInfo.gold_per_day;
				int etherPerDay = cardInfo.ether_per_day;
				string des = Data.SystemText.Get ("Nt_Shop_035");
				// Each part is appended only when positive. Example: gift 300 crystals, 0 ether,
				// 30 days, gold 100 and ether 20 per day gives base + "300" + crystal label + days
				// text + "100" + gold label + "，" + "20" + ether label.
				if (giftCrystal > 0) {
					des = des + giftCrystal.ToString () + Data.SystemText.Get ("Common_0201");
				}
				if (giftEther > 0) {
					des = des + giftEther.ToString () + Data.SystemText.Get ("Common_0205") + "，";
				}
				des += Data.SystemText.Get ("Nt_Shop_038", new string[] { rewardDays.ToString () });
				if (goldPerDay > 0) {
					des = des + goldPerDay.ToString () + Data.SystemText.Get ("Common_0115");
					if (etherPerDay > 0) {
						des += "，";
					}
				}
				if (etherPerDay > 0) {
					des = des + etherPerDay.ToString () + Data.SystemText.Get ("Common_0205");
				}
				if (cardInfo.glow_chip_per_day > 0) {
					des = des + cardInfo.glow_chip_per_day.ToString () + Data.SystemText.Get ("Nt_Item_101");
				}
				txtDes.text = des;
			}

			bool hasActivity = false;
			if (PurchaseRewardTask.DetailData != null && PurchaseRewardTask.DetailData.goodsInfoDic.ContainsKey (product.id)) {
				GoodsInfo goodsInfo = PurchaseRewardTask.DetailData.goodsInfoDic [product.id];
				List<Reward> rewards = goodsInfo.reward;
				// A negative times_limit means unlimited. With limit 3 and current 1, 2 are left
				// and the text shows. With limit 3 and current 3 it is hidden. With limit -1 it
				// shows whatever current_times is.
				int leftTimes = goodsInfo.times_limit - goodsInfo.current_times;
				if (rewards.Count > 0 && (leftTimes > 0 || goodsInfo.times_limit < 0)) {
					Reward reward = rewards [0];
					// Rewards are joined with commas, for example "A×1,B×2".
					string rewardText = string.Format ("{0}×{1}", reward.UserGoodsData.Name, reward.num);
					for (int i = 1; i < rewards.Count; i++) {
						reward = rewards [i];
						rewardText = string.Format ("{0},{1}×{2}", rewardText, reward.UserGoodsData.Name, reward.num);
					}
					txtActivityDes.text = Data.SystemText.Get ("Nt_Shop_065", new string[] { rewardText });
					spIcon.spriteName = "thumbnail_monthcard_special";
					hasActivity = true;
				}
			}
			if (!hasActivity) {
				spIcon.spriteName = "thumbnail_monthcard";
				txtActivityDes.text = "";
			}
			// The web-view button is disabled in both branches: its collider is switched off and
			// its handler cleared.
			btnGoWebView.GetComponent<BoxCollider> ().enabled = false;
			UIEventListener.Get (btnGoWebView).onClick = null;
			txtNum.text = Data.SystemText.Get ("Common_0201") + "x" + cardInfo.gift_crystal.ToString ();
		} else {
			// 普通水晶
			btnGoWebView.GetComponent<BoxCollider> ().enabled = false;
			UIEventListener.Get (btnGoWebView).onClick = null;
			if (index > 6) {
				index = 6;
			}
			// The sprite name is the prefix plus the configured SpriteID, so SpriteID 3 gives
			// "thumbnail_crystal_03". With no config entry it stays "thumbnail_crystal_0".
			string spriteName = "thumbnail_crystal_0";
			if (NtShopItemInfo.NtShopItemInfoDic.ContainsKey (product.id)) {
				spriteName += NtShopItemInfo.NtShopItemInfoDic [product.id].SpriteID.ToString ();
			}
			spIcon.spriteName = spriteName;
			btnBuy.SetActive (true);
			btnOpenMonthCard.SetActive (false);
			UIEventListener.Get (btnBuy).onClick = (GameObject go) => {
				// On the is_ns path the dialog is stored on the NtShopCrystalBuy singleton's
				// nsDialog. Nothing opens when the product has no goods info.
				if (is_ns) {
					if (PurchaseRewardTask.DetailData != null && PurchaseRewardTask.DetailData.goodsInfoDic.ContainsKey (product.id)) {
						GoodsInfo nsGoodsInfo = PurchaseRewardTask.DetailData.goodsInfoDic [product.id];
						NtShopCrystalBuy.GetInstance ().nsDialog = CreateShopNs (nsGoodsInfo);
					}
				} else {
					DialogBase dialog = UIManager.GetInstance ().CreateDialogClose (false);
					dialog.SetTitleLabel (Data.SystemText.Get ("Dia_BuyCrystal_004_Title"));
					dialog.SetText (Data.SystemText.Get ("Shop_0017", new string[] { product.name }), false);
					dialog.SetButtonLayout (DialogBase.ButtonLayout.BlueBtn_CancelBtn);
					dialog.SetButtonText (Data.SystemText.Get ("Dia_BuyCrystal_004_Button"), null, null, null);
					// The dialog is given these method names as strings, so they must stay in step
					// with the private methods below.
					dialog.SetReturnMsg (gameObject, "StartPayment", "CancelPayment", "", "", "");
					dialog.SetPanelDepth (4000, false);
					mainScript.AnimateObj.SetActive (false);
					dialog.OnClose = () => {
						mainScript.AnimateObj.SetActive (true);
					};
				}
			};
			if (PurchaseRewardTask.DetailData != null && PurchaseRewardTask.DetailData.goodsInfoDic.ContainsKey (product.id)) {
				GoodsInfo goodsInfo = PurchaseRewardTask.DetailData.goodsInfoDic [product.id];
				SystemText systemText = Data.SystemText;
				txtNum.text = systemText.Get ("Common_0201") + "×" + goodsInfo.crystal_num.ToString ();
				int rewardRepeat = goodsInfo.purchase_reward_repeat;
				int purchaseReward = goodsInfo.purchase_reward;
				// The bonus is shown only when purchase_reward is above 0 and the repeat count is
				// not 0. A positive repeat adds the count text; a negative one shows the bonus
				// alone. Example: reward 50 with repeat 3 gives "label×50" plus the count text
				// with 3.
				if (purchaseReward > 0 && rewardRepeat != 0) {
					string des = systemText.Get ("Nt_Shop_031") + "×" + purchaseReward.ToString ();
					if (rewardRepeat > 0) {
						des = des + " " + systemText.Get ("Nt_Shop_032", new string[] { rewardRepeat.ToString () });
					}
					txtDes.text = des;
				} else {
					txtDes.text = "";
				}
				List<Reward> rewards = goodsInfo.reward;
				int leftTimes = goodsInfo.times_limit - goodsInfo.current_times;
				if (rewards.Count > 0 && (leftTimes > 0 || goodsInfo.times_limit < 0)) {
					Reward reward = rewards [0];
					string rewardText = string.Format ("{0}×{1}", reward.UserGoodsData.Name, reward.num);
					for (int i = 1; i < rewards.Count; i++) {
						reward = rewards [i];
						rewardText = string.Format ("{0},{1}×{2}", rewardText, reward.UserGoodsData.Name, reward.num);
					}
					txtActivityDes.text = systemText.Get ("Nt_Shop_065", new string[] { rewardText });
				} else {
					txtActivityDes.text = "";
				}
				// For is_ns products this replaces the bonus text built above.
				if (is_ns) {
					txtDes.text = systemText.Get ("Nt_Shop_097") + systemText.Get ("Nt_Shop_098") + "，" + systemText.Get ("Nt_Shop_099");
				}
			} else {
				// Without detail data the texts are cleared, so a recycled row does not keep the
				// previous product's text.
				txtNum.text = "";
				txtDes.text = "";
				txtActivityDes.text = "";
			}
		}
		txtName.text = product.name;
		txtPrice.text = product.displayPrice.ToString () + Data.SystemText.Get ("Nt_Shop_033");
	}

	/// <summary>
	/// With real pay, this hides AnimateObj and passes the product id to UnisdkMgr.Pay, and nothing
	/// here shows AnimateObj again. Otherwise it sends a dummy payment task for the configured
	/// crystal count (0 when there is no entry) and shows a result dialog.
	/// </summary>
	private void StartPayment ()
	{
		if (UnisdkMgr.GetInstance ().IsRealPay) {
			mainScript.AnimateObj.SetActive (false);
			UnisdkMgr.GetInstance ().Pay (myProduct.id);
			return;
		}
		UnisdkMgr.GetInstance ().Log ("发起假支付...");
		PaymentDummyTask dummyTask = new PaymentDummyTask ();
		int crystalNum = 0;
		if (PurchaseRewardTask.DetailData != null && PurchaseRewardTask.DetailData.goodsInfoDic.ContainsKey (myProduct.id)) {
			crystalNum = PurchaseRewardTask.DetailData.goodsInfoDic [myProduct.id].crystal_num;
		}
		dummyTask.SetParameter (crystalNum);
		StartCoroutine (Cute.Toolbox.NetworkManager.Connect (dummyTask, (Cute.NetworkTask.ResultCode code) => {
			DialogBase dialog = UIManager.GetInstance ().CreateDialogClose (false);
			dialog.SetTitleLabel (Data.SystemText.Get ("Dia_BuyCrystal_004_Button"));
			// The product is looked up again through NtOrderInfo by id to fill the result text.
			NtProduct boughtProduct = NtOrderInfo.getProduct (myProduct.id);
			string text = Data.SystemText.Get ("Nt_Shop_018", new string[] { boughtProduct.name, boughtProduct.name });
			dialog.SetText (text, false);
			dialog.SetButtonLayout (DialogBase.ButtonLayout.OkBtn);
			dialog.SetPanelDepth (4000, false);
			mainScript.AnimateObj.SetActive (false);
			dialog.OnClose = () => {
				mainScript.AnimateObj.SetActive (true);
			};
		}, null, null, true, false, true, true));
	}

	/// <summary>
	/// Shows AnimateObj again, which was hidden when the confirmation dialog opened.
	/// </summary>
	private void CancelPayment ()
	{
		mainScript.AnimateObj.SetActive (true);
	}

	/// <summary>
	/// Clones the NtShopNs prefab into a close dialog at depth 2500. Its Init callback runs
	/// StartPayment, so confirming inside it takes the same payment path as the confirmation
	/// dialog.
	/// </summary>
	public DialogBase CreateShopNs (GoodsInfo goodsInfo)
	{
		NtShopNs shopNs = Instantiate (ntShopNs);
		DialogBase dialog = UIManager.GetInstance ().CreateDialogClose (false);
		dialog.SetTitleLabel (Data.SystemText.Get ("Nt_Shop_093"));
		dialog.SetTextAlignment (NGUIText.Alignment.Center);
		dialog.SetSize (DialogBase.Size.M);
		dialog.SetObj (shopNs.gameObject);
		dialog.SetPanelDepth (2500, false);
		shopNs.Init (goodsInfo, () => {
			StartPayment ();
		});
		return dialog;
	}
}
