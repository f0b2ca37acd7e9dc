/*
 * Fetches the limited crystal offers and indexes them by product id. The id list keeps the
 * server's order, while three dictionaries hold each product's purchase count, limit and end time.
 */
using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>The limited crystal offers: product_list of product_id, purchase_count, purchase_limit and end_time each.</summary>
	public class SpecialCrystalInfoTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.SpecialCrystalInfo]; }
		}

		/// <summary>
		/// Only Parse fills these, and nothing clears them. Parsing again appends ids to the list,
		/// while the dictionaries overwrite by id.
		/// </summary>
		public List<string> ProductIdList { get; } = new List<string>();
		public Dictionary<string, int> ProductCurrentPurchaseCount { get; } = new Dictionary<string, int>();
		public Dictionary<string, int> ProductPurchaseLimitCount { get; } = new Dictionary<string, int>();
		public Dictionary<string, long> ProductEndTime { get; } = new Dictionary<string, long>();

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			foreach (JsonData product in ResponseData["data"]["product_list"]) {
				// The id is read as a string, which is the key of all three dictionaries.
				string id = product["product_id"].ToString();
				ProductIdList.Add(id);
				ProductCurrentPurchaseCount[id] = product["purchase_count"].ToInt();
				ProductPurchaseLimitCount[id] = product["purchase_limit"].ToInt();
				ProductEndTime[id] = product["end_time"].ToLong();
			}
			return result;
		}
	}
}
