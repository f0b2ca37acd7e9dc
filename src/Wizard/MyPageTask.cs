using Cute;

namespace Wizard
{
	public class MyPageTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.Mypage]; }
		}
	}
}
