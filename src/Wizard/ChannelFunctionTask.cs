using System;
using Cute;
using LitJson;
using Zenvalor;

namespace Wizard
{
	/// <summary>
	/// Checks with the server that the SDK login's channels may sign in; the reply names the
	/// features switched on (open_flag_list), which OpenFlagMgr then answers for.
	/// </summary>
	public class ChannelFunctionTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.ChannelFunction]; }
		}

		public void SetParameter(string loginChannel, string appChannel, string platform)
		{
			Params = new ChannelFunctionParam {
				login_channel = loginChannel,
				app_channel = appChannel,
				platform = platform,
			};
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData data = ResponseData["data"];
			JsonData list = data.Keys.Contains("open_flag_list") ? data["open_flag_list"] : null;
			foreach (OpenFlagType type in Enum.GetValues(typeof(OpenFlagType))) {
				bool enabled = false;
				for (int i = 0; list != null && i < list.Count; i++) {
					enabled |= list[i].ToString() == type.ToString();
				}
				OpenFlagMgr.Set(type, enabled);
			}
			return result;
		}

		public class ChannelFunctionParam : BaseParam
		{
			public string login_channel;
			public string app_channel;
			public string platform;
		}
	}
}
