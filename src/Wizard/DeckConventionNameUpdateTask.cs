/*
 * Makes the request that renames a convention deck. Url joins the application server's URL with
 * this API's path. SetParameter puts the deck number and new name into Params.
 */
using Cute;

namespace Wizard
{
	/// <summary>Renames a convention deck.</summary>
	public class DeckConventionNameUpdateTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.DeckNameUpdateConvention]; }
		}

		public void SetParameter(int deckId, string deckName, ConventionDeckList conventionDeckList)
		{
			Params = new DeckConventionNameUpdateParam { deck_no = deckId, deck_name = deckName };
		}

		public class DeckConventionNameUpdateParam : BaseParam
		{
			public int deck_no;
			public string deck_name;
		}
	}
}
