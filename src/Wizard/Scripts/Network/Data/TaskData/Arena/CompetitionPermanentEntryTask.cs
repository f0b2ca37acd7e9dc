using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard.Scripts.Network.Data.TaskData.Arena
{
	/// <summary>The full (permanent) entry to the tournament after its free battles, paid as pay_type.</summary>
	public class CompetitionPermanentEntryTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.CompetitionPermanentEntry]; }
		}

		public void SetParameter(ArenaData.eARENA_PAY payType)
		{
			Params = new CompetitionEntryTask.PayParam { pay_type = (int)payType };
		}
	}
}
