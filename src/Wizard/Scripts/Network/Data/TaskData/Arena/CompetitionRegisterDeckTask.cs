/*
 * Network task that sends the decks to register for the tournament by their deck IDs, with a
 * publish flag of 1 or 0.
 */
using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard.Scripts.Network.Data.TaskData.Arena
{
	/// <summary>Registers the deck for the tournament; is_published shows it to others.</summary>
	public class CompetitionRegisterDeckTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.CompetitionRegisterDeck]; }
		}

		public void SetParameter(List<DeckData> deckList, bool isPublished)
		{
			var param = new RegisterDeckParam { is_published = isPublished ? 1 : 0 };
			// IDs keep the order of deckList; an empty list sends an empty deck_no_list.
			foreach (DeckData deck in deckList) {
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
