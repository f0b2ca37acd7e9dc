using Cute;

namespace Wizard
{
	/// <summary>Asks the server for a deck code of a deck's classes and cards, into Data.GenerateDeckCode.</summary>
	public class GenerateDeckCodeTask : NetworkTask
	{
		/// <summary>The deck type sent with the deck, also the first field of a deck share code.</summary>
		public enum SubmitDeckType
		{
			NORMAL = 1,
			Crossover,
		}

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.GenerateDeckCode]; }
		}

		public void SetParameter(int clan, SubmitDeckType deckType, int[] cardIds, string deckName)
		{
			SetParameter(clan, 10, deckType, cardIds, deckName);
		}

		/// <summary>A sub class of 10 is none.</summary>
		public void SetParameter(int clan, int subClan, SubmitDeckType deckType, int[] cardIds, string deckName)
		{
			Params = new GenerateDeckCodeParam { clan = clan, sub_clan = subClan, submit_deck_type = (int)deckType, card_id_array = cardIds };
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			Data.GenerateDeckCode.deck_code = ResponseData["data"]["deck_code"].ToString();
			return result;
		}

		public class GenerateDeckCodeParam : BaseParam
		{
			public int clan;
			public int sub_clan;
			public int submit_deck_type;
			public int[] card_id_array;
		}
	}
}
