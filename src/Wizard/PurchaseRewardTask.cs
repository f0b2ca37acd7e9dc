using System.Collections.Generic;
using Cute;
using LitJson;
using Wizard.Scripts.Network.Data.TaskData.Arena;

namespace Wizard
{
	/// <summary>
	/// Gets the crystal goods' purchase rewards: the first-purchase gifts, the special product and,
	/// per product id, the extra rewards and purchase counts. DetailData stays null until the first
	/// successful reply and is replaced as a whole by each later one.
	/// </summary>
	public class PurchaseRewardTask : NetworkTask
	{
		public static PurchaseDetail DetailData;

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + "purchase_reward/info"; }
		}

		protected override int Parse()
		{
			int result = base.Parse();

			if (result != (int)Manager.Result.OK) {
				return result;
			}

			JsonData data = ResponseData["data"];

			PurchaseDetail detail = new PurchaseDetail();
			detail.SpecialProductId = data["special_product_id"].ToString();
			// is_first_purchase 1 means true, and any other number gives false.
			detail.is_first_purchase = data["is_first_purchase"].ToInt() == 1;

			JsonData giftList = data["first_reward_gift_list"];
			for (int i = 0; i < giftList.Count; ++i) {
				detail.firstRewardGiftList.Add(new Reward(giftList[i]));
			}

			// An object keyed by product id; the keys are the ids the SDK's products carry.
			JsonData goodsList = data["goods_info_dic"];
			foreach (string productId in goodsList.Keys) {
				JsonData goods = goodsList[productId];
				PurchaseDetail.goods_info info = new PurchaseDetail.goods_info();
				info.purchase_reward = goods["purchase_reward"].ToInt();
				info.purchase_reward_repeat = goods["purchase_reward_repeat"].ToInt();
				info.times_limit = goods["times_limit"].ToInt();
				info.current_times = goods["current_times"].ToInt();
				info.is_ns = goods["is_ns"].ToInt() == 1;
				info.crystal_num = goods["crystal_num"].ToInt();
				JsonData rewards = goods["reward"];
				for (int j = 0; j < rewards.Count; ++j) {
					info.reward.Add(new Reward(rewards[j]));
				}
				detail.goodsInfoDic[productId] = info;
			}

			if (data.Keys.Contains("purchase_activity_info")) {
				detail.purchaseActivityInfo = PurchaseDetail.activity_info.FromJson(data["purchase_activity_info"]);
			}

			DetailData = detail;
			return result;
		}

		public class PurchaseDetail
		{
			/// <summary>The product whose first purchase takes the special path; compared with product ids.</summary>
			public string SpecialProductId;
			public bool is_first_purchase;
			public List<Reward> firstRewardGiftList = new List<Reward>();
			public Dictionary<string, goods_info> goodsInfoDic = new Dictionary<string, goods_info>();
			/// <summary>The purchase-total activity; null when none runs.</summary>
			public activity_info purchaseActivityInfo;

			/// <summary>A reward step of an activity: 0 not reached, 1 claimable, 2 claimed.</summary>
			public class rewardInfo
			{
				public int receive_status;
				public string reward_img;
				public List<Reward> rewardList = new List<Reward>();
			}

			/// <summary>An activity and its reward steps by the amount that reaches each.</summary>
			public class activity_info
			{
				public int activity_id;
				public SortedDictionary<int, rewardInfo> rewardInfoDic = new SortedDictionary<int, rewardInfo>();

				public static activity_info FromJson(JsonData json)
				{
					activity_info info = new activity_info();
					info.activity_id = json["activity_id"].ToInt();
					JsonData steps = json["reward_info"];
					foreach (string money in steps.Keys) {
						JsonData step = steps[money];
						rewardInfo reward = new rewardInfo();
						reward.receive_status = step["receive_status"].ToInt();
						reward.reward_img = step["reward_img"].ToString();
						for (int i = 0; i < step["reward_list"].Count; ++i) {
							reward.rewardList.Add(new Reward(step["reward_list"][i]));
						}
						info.rewardInfoDic[int.Parse(money)] = reward;
					}
					return info;
				}
			}

			public class goods_info
			{
				/// <summary>Bonus crystals of a purchase.</summary>
				public int purchase_reward;
				public int purchase_reward_repeat;
				/// <summary>Extra rewards, given while current_times is under times_limit; a negative times_limit means no limit.</summary>
				public List<Reward> reward = new List<Reward>();
				public int times_limit;
				public int current_times;
				public bool is_ns;
				public int crystal_num;
			}
		}
	}
}
