/*
 * Ends a two-pick arena run. The request has no parameters, so SetParameter does nothing.
 */
using Cute;

namespace Wizard.Scripts.Network.Task.Arena.TwoPick
{
	public class FinishTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.ArenaTwoPickFinish]; }
		}

		public void SetParameter()
		{
		}
	}
}
