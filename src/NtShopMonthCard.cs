/*
 * Drives the month-card panel of the shop. It shows either the card's offer or its remaining days,
 * lets the player buy the card and claim its reward, and refreshes itself from the server. Start
 * registers the instance and the button and payment-success handlers, then draws from the cached
 * static task data before fetching fresh data and loading the tip texture. Fetching chains the
 * month-card info request, the purchase-reward request and the SDK product query, and then
 * updateUI redraws. Buying runs through buyMonthCard, then startBuy's confirmation, then
 * StartPayment, while claiming and payment success both end by fetching again.
 */
using Cute;
using static Cute.Toolbox;
using UnityEngine;
using System.Collections.Generic;
using Wizard;
using NtShopNetwork;
using NtUniSdk.Unity3d;
public class NtShopMonthCard : MonoBehaviour
{
	/// <summary>
	/// Asset paths loaded in Start. The same list is handed to RemoveAssetGroup in OnDestroy, so
	/// the group that was loaded is the one released.
	/// </summary>
	private List<string> texList = new List<string>();
	private DialogBase dialogBase;
	public UILabel txtTip;
	public GameObject btnBuyMonthCard;
	public GameObject btnGetMonthCard;
	public UILabel txtGetMonthCard;
	public GameObject PrefabBind;
	public GameObject Label_Mark;
	public UILabel txtMonthCardTip;
	public UITexture texMonthCardTip;
	public GameObject btnMonthCardTip;
	public GameObject icon_card;
	private static string textureName = "month_card_001";

	public void Init(DialogBase parent)
	{
		dialogBase = parent;
		// Shifts every child panel by the parent dialog's depth so this panel draws above it. For
		// example, a child panel at depth 2 under a parent at depth 100 ends at 102. Each call
		// adds the offset again, so call it once.
		UIPanel[] rpanels = gameObject.GetComponentsInChildren<UIPanel>();
		for (var i = 0; i < rpanels.Length; i++)
			rpanels[i].depth += parent.GetPanelDepth();
	}


	/// <summary>
	/// Set in Start and cleared in OnDestroy, so GetInstance returns null before Start runs and
	/// after the object is destroyed.
	/// </summary>
	private static NtShopMonthCard instance;
	public static NtShopMonthCard GetInstance()
	{
		return instance;
	}


	void Start(){
		instance = this;
		initEventListener ();
		updateUI ();
		// Fetches only when no NtShopCrystalBuy instance exists. Otherwise the panel keeps what
		// updateUI drew from the static task fields.
		if (NtShopCrystalBuy.GetInstance() == null)
			requestData ();
		
		bool isBattle = UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Battle);
		UIManager.GetInstance().AttachAtlas(this.gameObject, isBattle == false);

		// The path is stored in texList before loading so OnDestroy can release the same group.
		// The texture is assigned only after the async load completes.
		texList.Add (Toolbox.ResourcesManager.GetAssetTypePath (textureName, Cute.ResourcesManager.AssetLoadPathType.NtActivity, false));
		Toolbox.ResourcesManager.StartCoroutine_LoadAssetGroupAsync(texList, () => {
			texMonthCardTip.mainTexture = Toolbox.ResourcesManager.LoadObject(Toolbox.ResourcesManager.GetAssetTypePath(textureName, Cute.ResourcesManager.AssetLoadPathType.NtActivity), true) as Texture;
		});
	}
	
	void OnDestroy()
	{
		instance = null;
		Toolbox.ResourcesManager.RemoveAssetGroup (texList);

		removeEventListener ();
	}

	private void initEventListener ()
	{
		UIEventListener.Get (btnBuyMonthCard).onClick = buyMonthCard;
		UIEventListener.Get (btnGetMonthCard).onClick = getMonthCard;
		// Paired with the Remove in removeEventListener so a destroyed panel stops receiving
		// payment success.
		EventDelegate.Add (UnisdkMgr.GetInstance ().paySuccessListener, PaySuccess);
		UIEventListener.Get (btnMonthCardTip).onClick = delegate(GameObject go) {
			UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(SystemText.Get("Nt_Url_028"), string.Empty);
		};
	}

	private void removeEventListener ()
	{
		EventDelegate.Remove (UnisdkMgr.GetInstance().paySuccessListener, PaySuccess);
	}

	private void requestData(){
		// Each request starts inside the previous one's callback. MonthCardInfoTask,
		// PurchaseRewardTask and the product query therefore finish in that order before the
		// month-card tab and this panel redraw.
		StartCoroutine (Toolbox.NetworkManager.Connect (new MonthCardInfoTask (), delegate(NetworkTask.ResultCode resultCode) {
			StartCoroutine(Toolbox.NetworkManager.Connect (new PurchaseRewardTask(),delegate(NetworkTask.ResultCode resultCode1) {
				UnisdkMgr.GetInstance ().QueryProduct (delegate {
					MyPageMenu.Instance.UpdateMonthCardTab();
					updateUI ();
				});
			}));
		}));
	}

	public void updateUI(){
		txtMonthCardTip.text = SystemText.Get ("Nt_Shop_083");
		// set mark
		SignAppearInfo signAppear = SignAppearManager.GetInstance().GetShowSign("100020302_Get");
		
		if (signAppear != null) {
			signAppear.SignObj = Label_Mark;
			SignAppearManager.GetInstance().RegisterSign(signAppear);
			Label_Mark.SetActive(true);
			UISprite mark = Label_Mark.GetComponent<UISprite>();
			mark.spriteName = signAppear.SignName;
			mark.MakePixelPerfect();
		} else {
			Label_Mark.SetActive(false);
		}
		
		// Without month-card info, the buy, claim and tip buttons are hidden, the card icon is
		// shown and the tip text is cleared.
		if (MonthCardInfoTask.monthCardInfo != null) {
			btnBuyMonthCard.SetActive (true);
			btnGetMonthCard.SetActive (true);

			MonthCardInfoTask.MonthCardInfo info = MonthCardInfoTask.monthCardInfo;
			int leftDays = info.left_days;

			// A negative left_days builds the offer text from the gift and per-day amounts. Zero
			// or more shows the remaining-days text instead.
			if (leftDays < 0) {
				int gift_crystal = info.gift_crystal;
				int gift_ether = info.gift_ether;
				int reward_days = info.reward_days;
				int gold_per_day = info.gold_per_day;
				int ether_per_day = info.ether_per_day;
				// [F9C63D] starts and [-] ends an NGUI colour span. Zero amounts are left out, and
				// a full-width comma separates gold from ether only when both per-day amounts are
				// positive, so gold 100 with ether 0 gives just the gold part.
				string str = SystemText.Get("Nt_Shop_035") + "[F9C63D]";
				if (gift_crystal > 0) {
					str += gift_crystal.ToString () + SystemText.Get("Common_0201");
				}
				if (gift_ether > 0) {
					str += gift_ether.ToString () + SystemText.Get ("Common_0205") + "，";
				}
				str += "\n[-]" + SystemText.Get ("Nt_Shop_038", new string[]{"[F9C63D]" + reward_days.ToString ()});
				if (gold_per_day > 0) {
					str += gold_per_day.ToString () + SystemText.Get ("Common_0115");
					if (ether_per_day > 0) {
						str += "，";
					}
				}
				if (ether_per_day > 0) {
					str += ether_per_day.ToString () + SystemText.Get ("Common_0205");
				}
				if (info.glow_chip_per_day > 0) {
					str += info.glow_chip_per_day.ToString () + SystemText.Get("Nt_Item_101");
				}
				txtTip.text = str;
			} else {
				txtTip.text = SystemText.Get ("Nt_Shop_034", new string[]{"[F9C63D]" + leftDays.ToString()});
			}
			UIButton btnRecieve = btnGetMonthCard.GetComponent<UIButton>();
			// Once the reward is claimed, the button is disabled and its label reads Mail_0021
			// when left_days is zero or more, or the claim text otherwise. The unclaimed branch
			// re-enables the button, since updateUI runs again after each fetch.
			if (info.recieved) {
				btnRecieve.SetState(UIButtonColor.State.Disabled, true);
				btnRecieve.isEnabled = false;
				if (leftDays >= 0) {
					txtGetMonthCard.text = SystemText.Get("Mail_0021");
				}
				else {
					txtGetMonthCard.text = SystemText.Get ("Dia_Gift_001_Button");
				}
			} else {
				btnRecieve.SetState(UIButtonColor.State.Normal, true);
				btnRecieve.isEnabled = true;
				txtGetMonthCard.text = SystemText.Get ("Dia_Gift_001_Button");
			}

			if (Wizard.PurchaseRewardTask.DetailData != null &&
				Wizard.PurchaseRewardTask.DetailData.goodsInfoDic.ContainsKey (Wizard.MonthCardInfoTask.monthCardInfo.goods_id)) {
				Wizard.PurchaseRewardTask.PurchaseDetail.goods_info goodsInfo =Wizard.PurchaseRewardTask.DetailData.goodsInfoDic [Wizard.MonthCardInfoTask.monthCardInfo.goods_id];
				List<Wizard.Scripts.Network.Data.TaskData.Arena.Reward> RewardList = goodsInfo.reward;
				// Remaining purchases, so a limit of 3 with 1 used gives 2. The tip button
				// replaces the card icon when the goods have rewards and either purchases remain
				// or the limit is negative, as with -1, which skips the count.
				int currentTimes = goodsInfo.times_limit - goodsInfo.current_times;
				if (RewardList.Count > 0 && (currentTimes > 0 || goodsInfo.times_limit < 0)) {
					btnMonthCardTip.SetActive (true);
					icon_card.SetActive (false);
				} else {
					btnMonthCardTip.SetActive (false);
					icon_card.SetActive (true);
				}
			} else {
				btnMonthCardTip.SetActive (false);
				icon_card.SetActive (true);
			}
		} else {
			btnBuyMonthCard.SetActive (false);
			btnGetMonthCard.SetActive (false);
			btnMonthCardTip.SetActive (false);
			icon_card.SetActive (true);
			txtTip.text = "";
		}
	}

	private void buyMonthCard(GameObject btn) {
		// On iPhone, when the SDK auth type is 2, a dialog holding PrefabBind is shown first and
		// only its first button continues to startBuy. Otherwise the purchase goes straight on.
		if ((Application.platform == RuntimePlatform.IPhonePlayer) && (2 == SdkU3d.getAuthType())) {
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
			GameObject shopZenvalor = GameObject.Instantiate(PrefabBind);
			DialogBase dlg = UIManager.GetInstance().CreateDialogClose(false);
			dlg.SetSize(DialogBase.Size.M);
			dlg.SetTitleLabel(SystemText.Get("Nt_Shop_040"));
			dlg.SetObj(shopZenvalor);
			dlg.AddButton(DialogBase.ButtonType.Blue, true, SystemText.Get("Nt_Shop_039"));
			dlg.AddButton(DialogBase.ButtonType.Gray, true, SystemText.Get("Common_0053"));
			dlg.SetPanelDepth(4000);
			dlg.onPushButton1 = () =>
			{
				GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
				startBuy();
			};
		} else {
			startBuy();
		}
	}

	/// <summary>
	/// Shows a confirmation naming the product looked up by the card's goods_id. Only its first
	/// button calls StartPayment.
	/// </summary>
	private void startBuy () {
		GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
		NtUniSdk.Unity3d.NtProduct product = NtOrderInfo.getProduct (MonthCardInfoTask.monthCardInfo.goods_id);
		DialogBase dlg = UIManager.GetInstance().CreateDialogClose(false);
		dlg.SetTitleLabel(SystemText.Get("Dia_BuyCrystal_004_Title"));
		dlg.SetText(SystemText.Get("Shop_0017", new string[] {product.name}));
		dlg.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
		dlg.SetButtonText(SystemText.Get("Dia_BuyCrystal_004_Button"));
		dlg.onPushButton1 = () =>
		{
			StartPayment();
		};
		dlg.SetPanelDepth(4000);
	}

	private void StartPayment() {
		NtProduct product = NtOrderInfo.getProduct (MonthCardInfoTask.monthCardInfo.goods_id);
		// Real payments go to the SDK and report back through PaySuccess. Otherwise a dummy
		// payment task is sent with the goods' crystal_num, or 0 when the purchase details lack
		// this product, and a result dialog opens when it returns.
		if (UnisdkMgr.GetInstance().IsRealPay)
		{
			UnisdkMgr.GetInstance().Pay(product.id);
		}
		else {
			UnisdkMgr.GetInstance ().Log ("发起假支付...");
			PaymentDummyTask dummy = new PaymentDummyTask ();
			int xisu = 0;
			if (Wizard.PurchaseRewardTask.DetailData != null &&
				Wizard.PurchaseRewardTask.DetailData.goodsInfoDic.ContainsKey (product.id)) {
				xisu = Wizard.PurchaseRewardTask.DetailData.goodsInfoDic [product.id].crystal_num;
			}
			dummy.SetParameter (xisu);
			StartCoroutine (Toolbox.NetworkManager.Connect (dummy, delegate(NetworkTask.ResultCode obj) {
				DialogBase dlg = UIManager.GetInstance().CreateDialogClose(false);
				dlg.SetTitleLabel(SystemText.Get("Dia_BuyCrystal_004_Button"));
				NtProduct productInfo = NtOrderInfo.getProduct (product.id);
				string content = SystemText.Get("Nt_Shop_018", new string[] {productInfo.name, productInfo.name});
				dlg.SetText(content);
				dlg.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
				dlg.SetPanelDepth(4000);
			}));
		}
	}

	private void getMonthCard(GameObject btn) {
		MonthCardInfoTask.MonthCardInfo info = MonthCardInfoTask.monthCardInfo;
		// Claims only when info exists and is not yet claimed, so a click after claiming does
		// nothing.
		if (info != null && !info.recieved) {
			MonthCardRecieveTask getMonthCard = new MonthCardRecieveTask ();
			// Default error popups are skipped so OnErrorRecieve can show its own dialog. On
			// success, all data is fetched again so the claimed state is redrawn.
			getMonthCard.SkipAllCuteResultCodeCheckErrorPopup ();
			StartCoroutine (Toolbox.NetworkManager.Connect (getMonthCard,
				delegate(NetworkTask.ResultCode resultCode) {
					requestData ();
			},null,OnErrorRecieve));
		}
	}

	private void OnErrorRecieve(int resultCode) {
		DialogBase dlg = UIManager.GetInstance().CreateDialogClose(false);
		dlg.SetTitleLabel (SystemText.Get ("Error_0001"));
		string message = "";
		// Only 98101 and 98102 pick a message, and any other code leaves the text empty. The data
		// is fetched again in every case.
		switch (resultCode) {
		case 98101:
			message = SystemText.Get ("Nt_Shop_048");
			break;
		case 98102:
			message = SystemText.Get ("Nt_Shop_049");
			break;
		}
		dlg.SetText (message);

		dlg.SetPanelDepth(4000);
		requestData ();
	}

	private void PaySuccess() {
		// Same guard as Start: the panel refreshes only when no NtShopCrystalBuy instance is open.
		if (NtShopCrystalBuy.GetInstance() == null)
			requestData ();
	}
}
