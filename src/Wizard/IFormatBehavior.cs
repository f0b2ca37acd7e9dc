namespace Wizard
{
	/// <summary>What a deck format decides: its card pool, its deck code type and whether decks have a sub class.</summary>
	public interface IFormatBehavior
	{
		CardMaster.CardMasterId CardMasterId { get; }

		GenerateDeckCodeTask.SubmitDeckType DeckCodeType { get; }

		bool UseSubClass { get; }

		/// <summary>The small icon of the format.</summary>
		string SmallIconSpriteName { get; }
	}
}
