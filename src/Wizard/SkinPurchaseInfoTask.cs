/*
 * Fetches the leader skins on sale and rebuilds the shared Data.SkinPurchaseInfo series list from
 * the response, one series at a time, each product with its price. It also merges the shop's
 * product texts into the master data's text dictionary.
 */
using Cute;
using LitJson;
using Wizard.Scripts.Network.Data.TaskData.SkinPurchase;

namespace Wizard
{
	/// <summary>Gets the leader skins on sale, by series, into Data.SkinPurchaseInfo.</summary>
	public class SkinPurchaseInfoTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.SkinInfo]; }
		}

		/// <summary>
		/// Reads data.series_list: [{product_list: [{product_id, leader_skin_id, is_free, cost_crystal, cost_rupy, cost_item_id}]}],
		/// and the shop's texts by key, data.leader_skin_product_text, into the master data.
		/// </summary>
		protected override int Parse()
		{
			int result = base.Parse();
			// On a failed result the shared series list is left as it was.
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			// Clearing first makes a repeated call replace the series rather than append to them.
			Data.SkinPurchaseInfo.seriesList.Clear();
			JsonData seriesList = ResponseData["data"]["series_list"];
			for (int i = 0; i < seriesList.Count; i++) {
				var series = new SkinSeriesPurchaseInfo();
				JsonData products = seriesList[i]["product_list"];
				for (int j = 0; j < products.Count; j++) {
					JsonData p = products[j];
					var product = new SkinProductInfo { product_id = p["product_id"].ToInt(), leader_skin_id = p["leader_skin_id"].ToInt() };
					// A missing key means not free, no crystal or rupy price (null, which
					// ShopCommonUtility turns into 0 with ?? 0), and ticket item id 0.
					product.saleInfo.isFree = p.ContainsKey("is_free") && p["is_free"].ToBoolean();
					product.saleInfo.costCrystal = p.ContainsKey("cost_crystal") ? p["cost_crystal"].ToInt() : (int?)null;
					product.saleInfo.costRupy = p.ContainsKey("cost_rupy") ? p["cost_rupy"].ToInt() : (int?)null;
					product.saleInfo.costTicketItemId = p.ContainsKey("cost_item_id") ? p["cost_item_id"].ToInt() : 0;
					series.productList.Add(product);
				}
				Data.SkinPurchaseInfo.seriesList.Add(series);
			}
			if (ResponseData["data"].ContainsKey("leader_skin_product_text")) {
				JsonData texts = ResponseData["data"]["leader_skin_product_text"];
				foreach (string key in texts.Keys) {
					// Keys are overwritten one by one, so texts from earlier responses that this
					// one omits stay in the dictionary.
					Data.Master.LeaderSkinProductTextDic[key] = texts[key].ToString();
				}
			}
			return result;
		}
	}
}
