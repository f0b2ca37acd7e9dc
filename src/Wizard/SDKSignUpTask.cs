using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>
	/// Signs in to the game server with the SDK's login values. The server reads the values by
	/// position, so they go as one list in the order the caller built it. The reply gives the
	/// account and the session the later requests carry.
	/// </summary>
	public class SDKSignUpTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + "sdk/sign_up"; }
		}

		public void SetParameter(List<string> parameter)
		{
			Params = new SignUpParam { param_list = parameter };
		}

		protected override int Parse()
		{
			int result = base.Parse();

			if (result != (int)Manager.Result.OK) {
				return result;
			}

			JsonData data = ResponseData["data"];

			Certification.ViewerId = data["viewer_id"].ToInt();
			PlayerStaticData.UserViewerID = Certification.ViewerId;
			PlayerSaveDataBindViewID_NT.SaveViewId_CN = Certification.ViewerId;
			Certification.ShortUdid = data["short_udid"].ToLong();
			Certification.SessionId = data["session_id"].ToString();
			return result;
		}

		public class SignUpParam : BaseParam
		{
			public List<string> param_list;
		}
	}
}
