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
		}
	}
}
