/*
 * Sends how many ordinary crystals to turn into gacha crystals and, on an OK reply, overwrites
 * both crystal counts in PlayerStaticData with the server's figures.
 */
using Cute;

namespace Wizard
{
	/// <summary>Turns ordinary crystals into gacha crystals; the reply gives both counts after it.</summary>
	public class GachaCrystalBuyTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.GachaCrystalBuy]; }
		}

		public void SetParameter(int buyNum)
		{
			Params = new GachaCrystalBuyParam { buy_num = buyNum };
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			// Both counts are taken as the server gives them; nothing is derived locally from
			// buy_num.
			LitJson.JsonData data = ResponseData["data"];
			PlayerStaticData.UserCrystalCount = data["crystal_num"].ToInt();
			PlayerStaticData.UserGachaCrystalCount = data["gacha_crystal_num"].ToInt();
			return result;
		}

		public class GachaCrystalBuyParam : BaseParam
		{
			public int buy_num;
		}
	}
}
