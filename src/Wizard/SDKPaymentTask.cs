using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>
	/// Gets the payment goods list. Each entry is handed to UnisdkMgr.RegisterPaymentInfo, which
	/// registers the goods of this device's platform as SDK products.
	/// </summary>
	public class SDKPaymentTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + "sdk/payment"; }
		}

		protected override int Parse()
		{
			int result = base.Parse();

			if (result != (int)Manager.Result.OK) {
				return result;
			}

			// Each entry: platform, goodsid, goodsinfo, price, gold.
			JsonData goodsList = ResponseData["data"]["goods_list"];
			for (int i = 0; i < goodsList.Count; ++i) {
				UnisdkMgr.GetInstance().RegisterPaymentInfo(goodsList[i]);
			}
			return result;
		}
	}
}
