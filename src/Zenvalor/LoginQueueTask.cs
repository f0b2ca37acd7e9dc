using Cute;
using LitJson;

namespace Zenvalor
{
	/// <summary>
	/// Enters the login queue (no token yet) or asks for the place held by token and segId; the
	/// reply's data is a LoginQueue.
	/// </summary>
	public class LoginQueueTask : NetworkTask
	{
		private string m_SegId = "";
		private string m_Token = "";

		public LoginQueue Reply { get; private set; }

		public override string Url {
			get {
				if (string.IsNullOrEmpty(m_Token)) {
					return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.LoginQueueStart];
				}
				return CustomPreference.GetApplicationServerURL() + string.Format(ApiType.ApiList[ApiType.Type.LoginQueueWaiting], m_Token, m_SegId);
			}
		}

		public void SetParameter(string segId, string token)
		{
			m_SegId = segId;
			m_Token = token;
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result == (int)Manager.Result.OK) {
				Reply = JsonMapper.ToObject<LoginQueue>(ResponseData["data"].ToJson());
			}
			return result;
		}
	}
}
