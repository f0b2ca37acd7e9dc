namespace Wizard
{
	/// <summary>Confirms the deck picked for a practice battle; an unusable deck goes to the incomplete-deck flow.</summary>
	public static class PracticeDeckSelectConfirmDialog
	{
		public static void Create(DialogBase dialogDeckList, DeckData deck)
		{
			if (!deck.IsUsable())
			{
				InCompleteDeckDecideDialog.Create(dialogDeckList, deck);
				return;
			}

			CompleteDeckDecideDialog.CreateForSingleDeck(dialogDeckList, deck, true, () => DeckListUtility.DataMgrSaveLastSelectDeckData(deck));
		}
	}
}
