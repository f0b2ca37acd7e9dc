/*
 * Turns one login bonus JSON object into read-only values: the constructor reads each key once,
 * wraps every reward_list entry in a Reward in list order, and parses both dates, so a missing key
 * or bad date fails construction.
 */
using System;
using System.Collections.Generic;
using Cute;
using LitJson;
using Wizard.Scripts.Network.Data.TaskData.Arena;

namespace Wizard.UI.LoginBonus
{
	/// <summary>The login bonus as the load API sends it (login_bonus): its background, title, period and rewards.</summary>
	public class BaseData : IBaseData
	{
		public string BgImageName { get; }
		public string Title { get; }
		public List<Reward> RewardList { get; } = new List<Reward>();
		/// <summary>
		/// Index into RewardList of this time's reward; LoginBonusUI marks the item at this index.
		/// </summary>
		public int ThisTimeRewardIndex { get; }
		public bool IsExistNextTimeReward { get; }
		public bool IsExistNextLap { get; }
		public DateTime StartDate { get; }
		public DateTime EndDate { get; }

		public BaseData(JsonData data)
		{
			BgImageName = data["bg_image_name"].ToString();
			Title = data["title"].ToString();
			for (int i = 0; i < data["reward_list"].Count; i++) {
				RewardList.Add(new Reward(data["reward_list"][i]));
			}
			ThisTimeRewardIndex = data["this_time_reward_index"].ToInt();
			IsExistNextTimeReward = data["is_exist_next_time_reward"].ToBoolean();
			IsExistNextLap = data["is_exist_next_lap"].ToBoolean();
			// DateTime.Parse reads the text by the current culture and throws FormatException when
			// it cannot.
			StartDate = DateTime.Parse(data["start_date"].ToString());
			EndDate = DateTime.Parse(data["end_date"].ToString());
		}
	}
}
