using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>Gets the crystal-spending activity and its reward steps; consumeInfo stays null until a reply.</summary>
	public class ConsumeRewardTask : NetworkTask
	{
		public PurchaseRewardTask.PurchaseDetail.activity_info consumeInfo;

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + "consume_reward/info"; }
		}

		protected override int Parse()
		{
			int result = base.Parse();

			if (result != (int)Manager.Result.OK) {
				return result;
			}

			consumeInfo = PurchaseRewardTask.PurchaseDetail.activity_info.FromJson(ResponseData["data"]);
			return result;
		}
	}
}
