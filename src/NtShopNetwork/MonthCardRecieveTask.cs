using Cute;

namespace NtShopNetwork
{
	/// <summary>Claims the month card's reward of the day.</summary>
	public class MonthCardRecieveTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + "month_card/receive"; }
		}
	}
}
