using System.Collections.Generic;
using Cute;
using UnityEngine;
using Wizard;

/// <summary>
/// The exchange dialog's content of one camp of the cheer event: a row a product of the camp, paid
/// in the camp's currency; a row's buy button buys one of its product.
/// </summary>
public class NtActivityExchange : MonoBehaviour
{
	[SerializeField]
	private UIGrid _grid;

	[SerializeField]
	private TradeScrollItem _itemPrefab;

	public int Camp { get; private set; }
	public DialogBase Dialog { get; private set; }
	public NtActivityPanel Panel { get; private set; }

	private readonly List<TradeScrollItem> _items = new List<TradeScrollItem>();

	public void Init(int camp, DialogBase dialog, NtActivityPanel panel)
	{
		Camp = camp;
		Dialog = dialog;
		Panel = panel;

		ActivityCheerInfo info = ActivityCheerInfoTask.ActivityInfo;
		ActivityCheerInfo.CampInfo campInfo = camp == (int)ActivityCamp.LEFT ? info.camp_1_info : info.camp_2_info;
		var series = new ExchangeInfoTask.ExchangeSeries { currency_type = campInfo.currency_type, currency_id = campInfo.currency_id };

		// The rows read what the player holds from the exchange data: the player's camp's currency
		// is the count the event gave.
		LoadDetail load = Data.Load.data;
		if (load._exchangeCurrency == null) {
			load._exchangeCurrency = new Dictionary<long, int>();
		}
		if (load._exchangeOwnReward == null) {
			load._exchangeOwnReward = new Dictionary<long, int>();
		}
		ActivityCheerInfo.CampInfo myCampInfo = info.my_camp == (int)ActivityCamp.LEFT ? info.camp_1_info : info.camp_2_info;
		load._exchangeCurrency[myCampInfo.currency_id] = info.my_currency_count;

		foreach (ExchangeInfoTask.ExchangeProduct product in campInfo.product_list) {
			TradeScrollItem item = NGUITools.AddChild(_grid.gameObject, _itemPrefab.gameObject).GetComponent<TradeScrollItem>();
			item.gameObject.SetActive(true);
			item.SetData(series, product, new EventDelegate(() => OnPushBuy(item)));
			_items.Add(item);
		}
		_grid.Reposition();
	}

	/// <summary>Buys one of the row's product; the rows and the panel then show the counts the reply gives.</summary>
	private void OnPushBuy(TradeScrollItem item)
	{
		var task = new ExchangeBuyTask();
		task.SetParameter(item.ProductInfo.product_id, 1);
		StartCoroutine(Toolbox.NetworkManager.Connect(task, result => {
			LoadDetail load = Data.Load.data;
			load._exchangeCurrency[item.ExchangeSeries.currency_id] = load._exchangeCurrencyAmountAfterBuy;
			load._exchangeOwnReward[item.ProductInfo.product_id] = load._exchangeProductAmountAfterBuy;
			item.ProductInfo.user_trigger_limit = load._userTriggerLimit;
			foreach (TradeScrollItem row in _items) {
				row.UpdateUI();
			}
			ActivityCheerInfo info = ActivityCheerInfoTask.ActivityInfo;
			if (Camp == info.my_camp) {
				info.my_currency_count = load._exchangeCurrencyAmountAfterBuy;
				Panel.UpdateUI();
			}
		}));
	}
}
