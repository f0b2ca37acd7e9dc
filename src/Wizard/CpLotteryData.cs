namespace Wizard
{
	/// <summary>A campaign lottery an action entered: the campaign's name; null when none.</summary>
	public class CpLotteryData
	{
		public string campaign_name = "";
	}
}
