namespace Wizard
{
	/// <summary>The figures of a ranked match finish.</summary>
	public class RankMatchFinishDetail
	{
		/// <summary>The losing streak after this match.</summary>
		public int continue_lose;
	}
}
