using Cute;

namespace Wizard
{
	/// <summary>Asks for the visitor sign-up of an offline race before its page opens; the reply names the race (offline_id) that the sign-up form is sent for.</summary>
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

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			Data.ArenaData.OfflineRaceData.OfflineId = ResponseData["data"]["offline_id"].ToInt();
			return result;
		}

		public class OfflineSignupInfoParam : BaseParam
		{
			public string url;
		}
	}
}
