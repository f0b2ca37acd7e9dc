/*
 * Sends a deck code and, on an OK reply, fills Data.DeckDataFromDeckCode with the class, sub class
 * and card ids the server returns.
 */
using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>Asks the server for the deck a short deck code stands for, into Data.DeckDataFromDeckCode.</summary>
	public class GetDeckDataFromCodeTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.GetDeckInfoFromDeckCode]; }
		}

		public void SetParameter(string deckCode)
		{
			Params = new GetDeckDataFromCodeParam { deck_code = deckCode };
		}

		/// <summary>Reads data: {clan, sub_clan, card_id_array}.</summary>
		protected override int Parse()
		{
			int result = base.Parse();
			// On any other result Data.DeckDataFromDeckCode is left untouched and keeps the
			// previous deck.
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData data = ResponseData["data"];
			Data.DeckDataFromDeckCode.ClanId = data["clan"].ToInt();
			Data.DeckDataFromDeckCode.SubClanId = data["sub_clan"].ToInt();
			// The array is sized from the reply, so an empty card_id_array gives an empty array
			// rather than null; ids keep the server's order.
			int[] cardIds = new int[data["card_id_array"].Count];
			for (int i = 0; i < cardIds.Length; i++) {
				cardIds[i] = data["card_id_array"][i].ToInt();
			}
			Data.DeckDataFromDeckCode.CardIds = cardIds;
			return result;
		}

		public class GetDeckDataFromCodeParam : BaseParam
		{
			public string deck_code;
		}
	}
}
