/*
 * Sends a new name for one deck: SetParameter fills Params, and Url joins the server address with
 * this API's path.
 */
using Cute;

namespace Wizard
{
	/// <summary>Renames a deck of a format.</summary>
	public class DeckNameUpdateTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.DeckNameUpdate]; }
		}

		public void SetParameter(int deckId, string deckName, Format format)
		{
			// format goes as its int value, so Unlimited is sent as 1.
			Params = new DeckNameUpdateParam { deck_no = deckId, deck_name = deckName, format = (int)format };
		}

		public class DeckNameUpdateParam : BaseParam
		{
			public int deck_no;
			public string deck_name;
			public int format;
		}
	}
}
