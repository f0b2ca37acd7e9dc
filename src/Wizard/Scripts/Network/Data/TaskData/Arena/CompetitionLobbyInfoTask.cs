/*
 * Network task for the tournament lobby info request; on an OK result it wraps the reply's data
 * object in CompetitionLobbyData.
 */
using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard.Scripts.Network.Data.TaskData.Arena
{
	/// <summary>The tournament lobby: the run's wins, losses, deck and the tournament itself.</summary>
	public class CompetitionLobbyInfoTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.CompetitionLobbyInfo]; }
		}

		public CompetitionLobbyData Data { get; private set; }

		protected override int Parse()
		{
			int result = base.Parse();
			// On any other result Data is not assigned, so it stays null unless an earlier parse
			// set it.
			if (result == (int)Manager.Result.OK) {
				Data = new CompetitionLobbyData(ResponseData["data"]);
			}
			return result;
		}
	}
}
