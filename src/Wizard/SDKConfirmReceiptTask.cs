using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>
	/// Asks the server whether a paid order has been delivered. A delivered order finishes the
	/// purchase in UnisdkMgr; an undelivered one goes to UnisdkMgr.OrderCheckedFailed, which asks
	/// again later or gives up.
	/// </summary>
	public class SDKConfirmReceiptTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + "sdk/confirm_receipt"; }
		}

		public void SetParameter(string aid, string productId, string sdkOrderId, string payChannel, string orderId)
		{
			Params = new ConfirmReceiptParam {
				aid = aid,
				product_id = productId,
				sdk_order_id = sdkOrderId,
				pay_channel = payChannel,
				order_id = orderId,
			};
		}

		protected override int Parse()
		{
			int result = base.Parse();

			if (result != (int)Manager.Result.OK) {
				return result;
			}

			JsonData data = ResponseData["data"];

			// is_delivered 1 means the goods were given; any other number means not yet.
			if (data["is_delivered"].ToInt() == 1) {
				UnisdkMgr.GetInstance().OrderCheckedSuccessed();
			} else {
				UnisdkMgr.GetInstance().OrderCheckedFailed();
			}
			return result;
		}

		public class ConfirmReceiptParam : BaseParam
		{
			public string aid;
			public string product_id;
			public string sdk_order_id;
			public string pay_channel;
			public string order_id;
		}
	}
}
