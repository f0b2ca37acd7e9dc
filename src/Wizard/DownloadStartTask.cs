using Cute;

namespace Wizard
{
	/// <summary>Tells the server that the resource download has started.</summary>
	public class DownloadStartTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.DownloadStart]; }
		}
	}
}
