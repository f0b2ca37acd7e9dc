using System.Collections.Generic;
using Cute;

namespace Wizard
{
	/// <summary>Gets the decks the server offers for a HOF colosseum.</summary>
	public class ColosseumHOFDeckInfoTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.ColosseumHOFDeckInfo]; }
		}

		/// <summary>The offered decks, as custom decks outside the player's formats.</summary>
		public List<DeckData> DeckList { get; private set; } = new List<DeckData>();

		/// <summary>Reads data.decks.</summary>
		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			var decks = ResponseData["data"]["decks"];
			for (int i = 0; i < decks.Count; i++) {
				DeckList.Add(new DeckData(decks[i], Format.Max, DeckAttributeType.CustomDeck));
			}
			return result;
		}
	}
}
