namespace Wizard
{
	/// <summary>The AI CSV files one AI setting needs: its deck, play style and emotes.</summary>
	public class AICsvLoadingInfo
	{
		public int DeckId { get; }
		public int StyleId { get; }
		public int EmoteId { get; }

		public AICsvLoadingInfo(int deckId, int styleId, int emoteId)
		{
			DeckId = deckId;
			StyleId = styleId;
			EmoteId = emoteId;
		}
	}
}
