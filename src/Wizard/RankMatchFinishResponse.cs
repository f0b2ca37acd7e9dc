namespace Wizard
{
	/// <summary>What the server answers when a ranked match finishes.</summary>
	public class RankMatchFinishResponse
	{
		public RankMatchFinishDetail data;
	}
}
