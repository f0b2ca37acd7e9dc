/*
 * Network task aimed at the server's CompetitionJoin API path; it sets no parameters and adds no
 * reply parsing.
 */
using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard.Scripts.Network.Data.TaskData.Arena
{
	/// <summary>Starts a challenge of the entered tournament.</summary>
	public class CompetitionJoinTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.CompetitionJoin]; }
		}

	}
}
