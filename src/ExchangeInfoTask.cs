/*
 * Loads the exchange shop catalogue into the shared Load.data store that ExchangeBuyTask later
 * updates. After an OK result Parse recreates four collections on Load.data before reading. A
 * successful call therefore fully replaces the series, the products grouped by exchange id, the
 * owned product counts and the currency counts. A failed call returns before this reset and leaves
 * the old data. ExchangeProductReward is also reused by ExchangeBuyTask for its post-purchase
 * reward list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cute;
using LitJson;
using Wizard;
using static Wizard.Data;

public class ExchangeInfoTask : NetworkTask
{
	private ApiType.Type apiType = ApiType.Type.ExchangeInfo;

	public override string Url {
		get {
			return string.Format ("{0}{1}", CustomPreference.GetApplicationServerURL (), ApiType.ApiList [apiType]);
		}
	}

	/// <summary>
	/// API応答をEntityクラスに変換
	/// </summary>
	protected override int Parse()
	{
		int result = base.Parse ();

		if (result != (int)Manager.Result.OK) {
			return result;
		}

		LoadDetail load = Load.data;
		// initialize
		load._exchangeProducts = new Dictionary<int, List<ExchangeProduct>> ();
		load._exchangeSeries = new List<ExchangeSeries> ();
		load._exchangeCurrency = new Dictionary<long, int> ();
		load._exchangeOwnReward = new Dictionary<long, int> ();

		JsonData data = ResponseData ["data"];
		JsonData exchangeList = data ["exchange_list"];



		if (exchangeList != null && exchangeList.Count > 0) {
			// exchange_list is a JSON object whose keys serve only for lookup; each value becomes
			// one ExchangeSeries, appended in key enumeration order.
			foreach (string key in exchangeList.Keys) {
				JsonData tmp = exchangeList [key];

				ExchangeSeries tmpSn = new ExchangeSeries ();

				tmpSn.exchange_id = tmp ["exchange_id"].ToInt ();
				tmpSn.sort_id = tmp ["sort_id"].ToInt ();
				tmpSn.currency_type = tmp ["currency_type"].ToInt ();
				tmpSn.currency_id = tmp ["currency_id"].ToInt ();
				tmpSn.start_time = tmp ["start_time"].ToString ();
				tmpSn.end_time = tmp ["end_time"].ToString ();

				// button_type and target_card_set are optional and stay 0 when absent.
				if (tmp.Keys.Contains("button_type"))
				{
					tmpSn.button_type = tmp["button_type"].ToInt();
				}

				if (tmp.Keys.Contains("target_card_set"))
				{
					tmpSn.target_card_set = tmp["target_card_set"].ToInt();
				}

				load._exchangeSeries.Add (tmpSn);
			}
		}

		JsonData exchangeProductList = data ["exchange_product_list"];

		if (exchangeProductList != null && exchangeProductList.Count > 0) {
			foreach (string key in exchangeProductList.Keys) {
				// Keys are parsed as int and used as the exchange id bucket, so a non-numeric key
				// throws FormatException. The key "3" collects its products under 3.
				int dKey = int.Parse (key);
				if (!load._exchangeProducts.ContainsKey (dKey)) {
					load._exchangeProducts.Add (dKey, new List<ExchangeProduct> ());
				}

				JsonData tmp = exchangeProductList [key];

				for (int i = 0; i < tmp.Count; ++i) {
					JsonData rewardProduct = tmp [i];
					ExchangeProduct product = new ExchangeProduct ();

					product.product_id = rewardProduct ["product_id"].ToInt ();
					product.exchange_id = rewardProduct ["exchange_id"].ToInt ();
					product.product_name = rewardProduct ["product_name"].ToString ();
					product.product_count = rewardProduct ["product_count"].ToInt ();
					product.item_image = rewardProduct ["item_image"].ToString ();
					product.item_icon = rewardProduct ["item_icon"].ToString ();
					product.product_classifier = rewardProduct ["product_classifier"].ToString ();
					product.price = rewardProduct ["price"].ToInt ();
					product.purchase_limit = rewardProduct ["purchase_limit"].ToInt ();

					// dialog_info keeps its empty-string default unless the key is present and
					// non-empty.
					if (rewardProduct.Keys.Contains ("dialog_info") && !string.IsNullOrEmpty (rewardProduct ["dialog_info"].ToString ()))
						product.dialog_info = rewardProduct ["dialog_info"].ToString ();
					product.is_month_card = rewardProduct["is_month_card"].ToInt () == 1 ? true : false;
					// discount_price is set only when its text is non-empty; otherwise it stays 0.
					if (!string.IsNullOrEmpty (rewardProduct ["discount_price"].ToString ()))
						product.discount_price = rewardProduct ["discount_price"].ToInt ();
					product.discount_start_time = rewardProduct ["discount_start_time"].ToString ();
					product.discount_end_time = rewardProduct ["discount_end_time"].ToString ();
					product.stamp_job_id = rewardProduct ["stamp_job_id"].ToInt ();
					product.total_limit = rewardProduct ["total_limit"].ToInt ();
					product.product_server_total_count = rewardProduct ["product_server_total_count"].ToInt ();
					product.limit_type = rewardProduct ["limit_type"].ToInt ();
					product.user_trigger_limit = rewardProduct ["user_trigger_limit"].ToInt ();

					JsonData rewards = rewardProduct ["rewards"];
                    // Each product gets a fresh reward list; item_type and is_usable are not read
                    // here and stay at their defaults.
                    product.rewards = new List<ExchangeProductReward>();
					for (int j = 0; j < rewards.Count; ++j){
						JsonData rw = rewards [j];
						ExchangeProductReward reward = new ExchangeProductReward ();
						reward.reward_detail_id = rw ["reward_detail_id"].ToLong ();
						reward.reward_number = rw ["reward_number"].ToInt ();
						reward.reward_type = rw ["reward_type"].ToInt ();
						product.rewards.Add (reward);
					}
					
					load._exchangeProducts [dKey].Add (product);
				}
			}
		}

		JsonData productCount = data ["user_product_count"];
		if (productCount != null && productCount.Count > 0) {
			foreach (string key in productCount.Keys) {
				JsonData product = productCount [key];
				long pKey = long.Parse (key);
				int curCount = product.ToInt ();
				load._exchangeOwnReward.Add (pKey, curCount);
			}
		}

		JsonData currencyCount = data ["user_currency_count"];

		if (currencyCount != null && currencyCount.Count > 0) {
			foreach (string key in currencyCount.Keys) {
				JsonData product = currencyCount [key];
				// Currency keys are parsed as int and widened to long by Add on the long-keyed
				// dictionary; owned-product keys above are parsed as long directly.
				int pKey = int.Parse (key);
				int curCount = product.ToInt ();
				load._exchangeCurrency.Add (pKey, curCount);
			}
		}

		return result;
	}


	public class ExchangeSeries
	{
		public int exchange_id;
		public int sort_id;
		public int currency_type;
		public int currency_id;
		public string start_time;
		public string end_time;
		public int button_type;
		public int target_card_set;
	}

	public class ExchangeProduct
	{
		public int product_id;
		public int exchange_id;
		public string product_name;
		public int product_count;
		public int price;
		public int purchase_limit;
		public int discount_price;
		public string item_image;
		public string item_icon;
		public string product_classifier;
		public string discount_start_time;
		public string discount_end_time;
		public int stamp_job_id;
		public int total_limit;
		public int product_server_total_count;
		public List<ExchangeProductReward> rewards;
		public UserGoods.Type rewardType;
		public int user_product_count;
		public int limit_type;
		public int user_trigger_limit;
		public bool is_month_card;
		public string dialog_info = "";

		/// <summary>
		/// A stamp_job_id of 0 or more marks an emotion product and exactly -2 a currency product,
		/// so -1 is neither.
		/// </summary>
		public bool IsEmotionProduct()
		{
			return stamp_job_id >= 0;
		}

		public bool IsCurrencyProduct()
		{
			return stamp_job_id == -2;
		}
	}

	/// <summary>
	/// Parse here fills reward_detail_id, reward_number and reward_type; item_type and is_usable
	/// are filled only by ExchangeBuyTask.
	/// </summary>
	public class ExchangeProductReward
	{
		public int reward_type;
		public long reward_detail_id;
		public int reward_number;

		public int item_type;
		public bool is_usable;
	}
}
