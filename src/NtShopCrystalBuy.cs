using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NtUniSdk.Unity3d;
using Wizard;

/// <summary>
/// The crystal shop screen: a row per product the platform sells, then the steps of the purchase
/// and spending reward activities. nsDialog is its open purchase dialog, if any.
/// </summary>
public class NtShopCrystalBuy : MonoBehaviour
{
	/// <summary>The shop's prefab, opened over the screen by the top bar's crystal button.</summary>
	public const string PREFAB_PATH = "UI/layoutParts/Dialog/NtShopCrystalBuy";

	private static NtShopCrystalBuy s_Instance;

	public DialogBase nsDialog;

	/// <summary>The shop's animated figure, hidden while a dialog covers the shop.</summary>
	public GameObject AnimateObj;

	public UIGrid itemGrid;
	public NtShopCrystalBuyItem itemOriginal;
	public UIGrid rewardGrid;
	public NtShopCrystalBuyRewardItem rewardItemOriginal;

	public ConsumeRewardTask consumeRewardTask = new ConsumeRewardTask();

	void Awake()
	{
		s_Instance = this;
	}

	void Start()
	{
		NtShopItemInfo.StartLoadNtShopItemInfo();
		EventDelegate.Add(UnisdkMgr.GetInstance().paySuccessListener, RequestData);
		RequestData();
	}

	void OnDestroy()
	{
		EventDelegate.Remove(UnisdkMgr.GetInstance().paySuccessListener, RequestData);
		if (s_Instance == this) {
			s_Instance = null;
		}
	}

	public static NtShopCrystalBuy GetInstance()
	{
		return s_Instance;
	}

	/// <summary>Gets the month card, the purchase rewards, the spending rewards and the products, then shows them.</summary>
	private void RequestData()
	{
		StartCoroutine(RequestData_Coroutine());
	}

	private IEnumerator RequestData_Coroutine()
	{
		yield return StartCoroutine(Cute.Toolbox.NetworkManager.Connect(new MonthCardInfoTask()));
		yield return StartCoroutine(Cute.Toolbox.NetworkManager.Connect(new PurchaseRewardTask()));
		yield return StartCoroutine(Cute.Toolbox.NetworkManager.Connect(consumeRewardTask));
		UnisdkMgr.GetInstance().QueryProduct(UpdateList);
	}

	private void UpdateList()
	{
		ClearGrid(itemGrid);
		List<NtProduct> products = NtOrderInfo.GetAllProduct();
		for (int i = 0; i < products.Count; i++) {
			PurchaseRewardTask.PurchaseDetail.goods_info goodsInfo;
			bool isNs = PurchaseRewardTask.DetailData != null && PurchaseRewardTask.DetailData.goodsInfoDic.TryGetValue(products[i].id, out goodsInfo) && goodsInfo.is_ns;
			NtShopCrystalBuyItem item = NGUITools.AddChild(itemGrid.gameObject, itemOriginal.gameObject).GetComponent<NtShopCrystalBuyItem>();
			item.init(this);
			item.updateItem(products[i], i, isNs);
		}
		itemGrid.Reposition();

		ClearGrid(rewardGrid);
		if (PurchaseRewardTask.DetailData != null && PurchaseRewardTask.DetailData.purchaseActivityInfo != null) {
			AddRewardItems(PurchaseRewardTask.DetailData.purchaseActivityInfo, true);
		}
		if (consumeRewardTask.consumeInfo != null) {
			AddRewardItems(consumeRewardTask.consumeInfo, false);
		}
		rewardGrid.Reposition();
	}

	private void AddRewardItems(PurchaseRewardTask.PurchaseDetail.activity_info activity, bool isPurchase)
	{
		foreach (KeyValuePair<int, PurchaseRewardTask.PurchaseDetail.rewardInfo> step in activity.rewardInfoDic) {
			NtShopCrystalBuyRewardItem item = NGUITools.AddChild(rewardGrid.gameObject, rewardItemOriginal.gameObject).GetComponent<NtShopCrystalBuyRewardItem>();
			item.UpdateUI(step.Key, step.Value, isPurchase);
		}
	}

	private static void ClearGrid(UIGrid grid)
	{
		foreach (Transform child in grid.GetChildList()) {
			Destroy(child.gameObject);
		}
	}
}
