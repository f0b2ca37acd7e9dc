namespace Wizard.Sns
{
	/// <summary>Links that the game shares to social networks.</summary>
	public class ClickConversion
	{
		/// <summary>The head of a deck share link; "/deck/" or "/deck_co/" and the deck code follow.</summary>
		public const string DECK_SHARE_HEAD = "https://share.example";
	}
}
