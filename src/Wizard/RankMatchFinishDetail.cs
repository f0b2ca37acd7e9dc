namespace Wizard
{
	/// <summary>The figures of a ranked match finish.</summary>
	public class RankMatchFinishDetail
	{
		/// <summary>The losing streak after this match.</summary>
		public int continue_lose;

		/// <summary>The win rate of the deck played, 0 to 1.</summary>
		public float deck_win_rate;
	}
}
