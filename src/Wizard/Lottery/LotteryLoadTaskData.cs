namespace Wizard.Lottery
{
	/// <summary>The card pack draws on sale now.</summary>
	public class LotteryLoadTaskData
	{
		/// <summary>The draw campaign's period (server time, UTC); none when both are the minimum.</summary>
		public System.DateTime StartTime;

		public System.DateTime EndTime;

		/// <summary>True while the draw campaign runs.</summary>
		public bool IsCampaignTimeNow()
		{
			System.DateTime now = System.DateTime.UtcNow;
			return StartTime <= now && now < EndTime;
		}

		public System.DateTime NtGetEndTime()
		{
			return EndTime;
		}
	}
}
