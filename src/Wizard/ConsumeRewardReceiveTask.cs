using Cute;

namespace Wizard
{
	/// <summary>Claims the reward of a reached step of the crystal-spending activity.</summary>
	public class ConsumeRewardReceiveTask : NetworkTask
	{
		public class Param : BaseParam
		{
			public int activity_id;
			public int money;
		}

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + "consume_reward/receive"; }
		}

		public void SetParameter(int activityId, int money)
		{
			Params = new Param { activity_id = activityId, money = money };
		}
	}
}
