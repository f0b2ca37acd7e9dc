using Cute;

namespace Wizard.Scripts.Network.Data.TaskData.SkinPurchase
{
	/// <summary>Buys one leader skin product with the given currency (a ticket names its item); the reply gives the crystal and rupy counts after it.</summary>
	public class SkinBuySingleTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.SkinBuySingle]; }
		}

		public void SetParameter(int productId, ShopCommonUtility.SalesType salesType, int ticketItemId = 0)
		{
			Params = new SkinBuySingleParam { product_id = productId, sales_type = (int)salesType, item_id = ticketItemId };
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			LitJson.JsonData data = ResponseData["data"];
			PlayerStaticData.UserCrystalCount = data["crystal_num"].ToInt();
			PlayerStaticData.UserRupyCount = data["rupy_num"].ToInt();
			return result;
		}

		public class SkinBuySingleParam : BaseParam
		{
			public int product_id;
			public int sales_type;
			public int item_id;
		}
	}
}
