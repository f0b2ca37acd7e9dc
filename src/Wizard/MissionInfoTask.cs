/*
 * Requests mission info from the server; this class sets no parameters.
 */
using Cute;

namespace Wizard
{
	public class MissionInfoTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.MissionInfo]; }
		}
	}
}
