/*
 * Network task for the tournament entry request, with its URL built from the application server
 * address and the CompetitionEntry API.
 */
using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard.Scripts.Network.Data.TaskData.Arena
{
	/// <summary>Enters the tournament (its free battles), paid as pay_type.</summary>
	public class CompetitionEntryTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.CompetitionEntry]; }
		}

		public void SetParameter(ArenaData.eARENA_PAY payType)
		{
			// The pay enum is sent as its integer value; PayParam is also reused by the permanent
			// entry task.
			Params = new PayParam { pay_type = (int)payType };
		}

		public class PayParam : BaseParam
		{
			public int pay_type;
		}
	}
}
