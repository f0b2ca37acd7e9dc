using Cute;

namespace Wizard
{
	/// <summary>
	/// Confirms the deck picked for a practice battle; an unusable deck goes to the incomplete-deck
	/// flow. The deck decided is kept for the battle, the practice opponents are fetched and the
	/// class selection opens for the opponent's class.
	/// </summary>
	public static class PracticeDeckSelectConfirmDialog
	{
		public static void Create(DialogBase dialogDeckList, DeckData deck)
		{
			if (!deck.IsUsable())
			{
				InCompleteDeckDecideDialog.Create(dialogDeckList, deck);
				return;
			}

			CompleteDeckDecideDialog.CreateForSingleDeck(dialogDeckList, deck, true, () =>
			{
				DeckListUtility.DataMgrSaveLastSelectDeckData(deck);
				PracticeInfoTask task = new PracticeInfoTask();
				UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, result => NtDeckCreatePage.ShowPracticeEnemySelectPage()));
			});
		}
	}
}
