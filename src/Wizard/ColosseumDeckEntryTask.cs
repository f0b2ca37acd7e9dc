/*
 * Builds the deck registration request for a normal-rule colosseum. The constructor picks the API,
 * and SetParameter turns the decks and the publish flag into a RegisterDeckParam.
 */
using System.Collections.Generic;
using Cute;

namespace Wizard
{
	/// <summary>Registers the deck for a normal-rule colosseum; is_published shows it to others.</summary>
	public class ColosseumDeckEntryTask : BaseTask
	{
		public ColosseumDeckEntryTask()
		{
			type = ApiType.Type.ColosseumDeckEntry;
		}

		public void SetParameter(List<DeckData> deckList, bool isPublished)
		{
			// The publish flag is sent as 1 or 0 rather than as a bool.
			var param = new RegisterDeckParam { is_published = isPublished ? 1 : 0 };
			foreach (DeckData deck in deckList) {
				// Deck ids keep the list's order. An empty list sends an empty deck_no_list.
				param.deck_no_list.Add(deck.GetDeckID());
			}
			Params = param;
		}

		public class RegisterDeckParam : BaseParam
		{
			public List<int> deck_no_list = new List<int>();
			public int is_published;
		}
	}
}
