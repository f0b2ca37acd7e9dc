/*
 * Sends the sleeve chosen for one deck: SetParameter fills Params, and Url joins the server
 * address with this API's path.
 */
using Cute;

namespace Wizard
{
	/// <summary>Sets the sleeve of a deck of a format.</summary>
	public class DeckUpdateSleeveTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.DeckUpdateSleeve]; }
		}

		public void SetParameter(int deckId, long sleeveId, Format format)
		{
			Params = new DeckUpdateSleeveParam { deck_no = deckId, sleeve_id = sleeveId, format = (int)format };
		}

		public class DeckUpdateSleeveParam : BaseParam
		{
			public int deck_no;
			/// <summary>
			/// The sleeve id is a long, unlike the int deck and format fields.
			/// </summary>
			public long sleeve_id;
			public int format;
		}
	}
}
