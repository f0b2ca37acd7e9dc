namespace Wizard
{
	/// <summary>The tips shown the first time a screen opens.</summary>
	public class FirstTips
	{
		public enum TipsType
		{
			DeckAfterFormatUser,
			CompetitionVer2,
		}
	}
}
