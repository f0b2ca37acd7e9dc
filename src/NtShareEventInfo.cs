/*
 * Data shapes for a share event: NtShareEventInfo wraps an NtShareEventInfoDetail holding the
 * event times, share thresholds and reward list. NtShareEventReward can build its displayReward by
 * writing another reward's number, type and goods id into a small JSON object and passing that to
 * the Arena Reward constructor.
 */
using System.Collections.Generic;
using LitJson;
using Cute;
using Wizard;
using Wizard.Scripts.Network.Data.TaskData.Arena;

public class NtShareEventInfo: HeaderData
{
	public NtShareEventInfoDetail data;

	public void Initialize()
	{
	}
}


public class NtShareEventReward
{
    public long RewardUserGoodsId { get; set; }
	public int level_id;
	public int progress;
	public int reward_type;
	public int reward_number;
	public bool has_got;
	public Wizard.Scripts.Network.Data.TaskData.Arena.Reward displayReward;

	public void setDisplayReward(NtShareEventReward data)
	{
		// All three values are written as JSON strings, and they come from the argument, not from
		// this instance.
		JsonData temp_data = JsonMapper.ToObject("{\"reward_number\":\"" + data.reward_number.ToString() +
			"\",\"reward_type\":\"" + data.reward_type.ToString() +
			"\",\"reward_detail_id\":\"" + data.RewardUserGoodsId.ToString() + "\"}");
			
		Wizard.Scripts.Network.Data.TaskData.Arena.Reward reward = new Wizard.Scripts.Network.Data.TaskData.Arena.Reward(temp_data);
		displayReward = reward;
	}
}


public class NtShareEventInfoDetail
{
	public int activity_id;
	public string begin_time;
	public string end_time;
	public int min_rank;
	public int min_share_time;
	public int my_share_time;
	public long share_time;
	public List<NtShareEventReward> rewardList = new List<NtShareEventReward> ();
}
