using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>Gets the month card's product and its gifts. monthCardInfo stays null until the first successful reply.</summary>
	public class MonthCardInfoTask : NetworkTask
	{
		public static MonthCardInfo monthCardInfo;

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + "month_card/info"; }
		}

		protected override int Parse()
		{
			int result = base.Parse();

			if (result != (int)Manager.Result.OK) {
				return result;
			}

			JsonData data = ResponseData["data"];

			MonthCardInfo info = new MonthCardInfo();
			info.goods_id = data["goods_id"].ToString();
			info.gift_crystal = data["gift_crystal"].ToInt();
			info.gift_ether = data["gift_ether"].ToInt();
			info.left_days = data["left_days"].ToInt();
			info.reward_days = data["reward_days"].ToInt();
			info.gold_per_day = data["gold_per_day"].ToInt();
			info.ether_per_day = data["ether_per_day"].ToInt();
			info.glow_chip_per_day = data["glow_chip_per_day"].ToInt();
			info.recieved = data["recieved"].ToInt() == 1;
			monthCardInfo = info;
			return result;
		}

		public class MonthCardInfo
		{
			/// <summary>The month card's product id.</summary>
			public string goods_id;
			/// <summary>Crystals given on purchase.</summary>
			public int gift_crystal;
			/// <summary>Ether given on purchase.</summary>
			public int gift_ether;
			/// <summary>Days left of the bought card; negative when no card is active.</summary>
			public int left_days;
			/// <summary>Days the card gives daily rewards, and those rewards.</summary>
			public int reward_days;
			public int gold_per_day;
			public int ether_per_day;
			public int glow_chip_per_day;
			/// <summary>True once today's reward was claimed.</summary>
			public bool recieved;
		}
	}
}
