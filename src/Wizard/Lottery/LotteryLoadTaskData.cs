namespace Wizard.Lottery
{
	/// <summary>The card pack draws on sale now.</summary>
	public class LotteryLoadTaskData
	{
	}
}
