using Cute;

namespace Wizard
{
	/// <summary>Asks for the visitor sign-up of an offline race before its page opens.</summary>
	public class OfflineSignupInfoTask : BaseTask
	{
		public OfflineSignupInfoTask()
		{
			type = ApiType.Type.OfflineSignupInfo;
		}

		public void SetParameter(string url)
		{
			Params = new OfflineSignupInfoParam { url = url };
		}

		public class OfflineSignupInfoParam : BaseParam
		{
			public string url;
		}
	}
}
