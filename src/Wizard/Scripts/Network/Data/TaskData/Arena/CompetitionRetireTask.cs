/*
 * Network task for the tournament retire request; after an OK reply, each entry of
 * data.reward_list becomes a ReceivedReward appended to RewardList.
 */
using System.Collections.Generic;
using Cute;
using LitJson;
using Wizard.Scripts.Network.Data.TaskData.Raid;

namespace Wizard.Scripts.Network.Data.TaskData.Arena
{
	/// <summary>Ends the tournament run (Retire); the rewards it hands out come back in RewardList.</summary>
	public class CompetitionRetireTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.CompetitionRetire]; }
		}

		public List<ReceivedReward> RewardList { get; } = new List<ReceivedReward>();

		protected override int Parse()
		{
			int result = base.Parse();
			// A reply that is not OK or has no reward_list adds nothing to RewardList; the base
			// result code is returned unchanged.
			if (result == (int)Manager.Result.OK && ResponseData["data"].Keys.Contains("reward_list")) {
				JsonData list = ResponseData["data"]["reward_list"];
				for (int i = 0; i < list.Count; i++) {
					RewardList.Add(new ReceivedReward(list[i]));
				}
			}
			return result;
		}
	}
}
