namespace Wizard
{
	/// <summary>What kind of deck a deck list entry is.</summary>
	public enum DeckAttributeType
	{
		Invalid,
		CustomDeck,
		BuildDeck,
		TrialDeck,
		DefaultDeck,
		RecommendDeck,
	}
}
