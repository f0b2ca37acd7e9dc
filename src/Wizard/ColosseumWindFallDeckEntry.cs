using System.Collections.Generic;
using Cute;

namespace Wizard
{
	/// <summary>Registers a deck of the server's WindFall deck list for the colosseum.</summary>
	public class ColosseumWindFallDeckEntry : BaseTask
	{
		public ColosseumWindFallDeckEntry()
		{
			type = ApiType.Type.ColosseumWindFallDeckEntry;
		}

		public void SetParameter(List<DeckData> deckList)
		{
			var param = new RegisterDeckParam();
			foreach (DeckData deck in deckList) {
				param.deck_no_list.Add(deck.GetDeckID());
			}
			Params = param;
		}

		public class RegisterDeckParam : BaseParam
		{
			public List<int> deck_no_list = new List<int>();
		}
	}
}
