using Cute;

namespace Wizard
{
	/// <summary>Sends the trace log kept on the device for inquiries.</summary>
	public class SendTraceLogTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.SendTraceLog]; }
		}

		public void SetParameter(string log)
		{
			Params = new SendTraceLogParam { log = log };
		}

		public class SendTraceLogParam : BaseParam
		{
			public string log;
		}
	}
}
