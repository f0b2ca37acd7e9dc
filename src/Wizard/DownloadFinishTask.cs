using Cute;

namespace Wizard
{
	/// <summary>Tells the server that the resource download has finished.</summary>
	public class DownloadFinishTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.DownloadFinish]; }
		}
	}
}
