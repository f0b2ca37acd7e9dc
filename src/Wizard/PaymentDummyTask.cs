using Cute;

namespace Wizard
{
	/// <summary>A test purchase: the server credits crystal_num crystals without the platform's payment.</summary>
	public class PaymentDummyTask : NetworkTask
	{
		public class Param : BaseParam
		{
			public int crystal_num;
		}

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.PaymentDummy]; }
		}

		public void SetParameter(int crystalNum)
		{
			Params = new Param { crystal_num = crystalNum };
		}
	}
}
