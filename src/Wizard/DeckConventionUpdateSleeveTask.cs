/*
 * Makes the request that sets a convention deck's sleeve. Url joins the application server's URL
 * with this API's path. SetParameter puts the deck number and sleeve id into Params.
 */
using Cute;

namespace Wizard
{
	/// <summary>Sets the sleeve of a convention deck.</summary>
	public class DeckConventionUpdateSleeveTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.DeckUpdateSleeveConvention]; }
		}

		public void SetParameter(int deckId, long sleeveId, ConventionDeckList conventionDeckList)
		{
			Params = new DeckConventionUpdateSleeveParam { deck_no = deckId, sleeve_id = sleeveId };
		}

		public class DeckConventionUpdateSleeveParam : BaseParam
		{
			public int deck_no;
			public long sleeve_id;
		}
	}
}
