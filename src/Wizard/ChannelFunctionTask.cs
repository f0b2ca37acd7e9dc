using Cute;

namespace Wizard
{
	/// <summary>Checks with the server that the SDK login's channels may sign in.</summary>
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

		public class ChannelFunctionParam : BaseParam
		{
			public string login_channel;
			public string app_channel;
			public string platform;
		}
	}
}
