/*
 * Makes the request that sets a convention deck's leader skin. Url joins the application server's
 * URL with this API's path. SetParameter puts the deck number and skin id into Params.
 */
using Cute;

namespace Wizard
{
	/// <summary>Sets the leader skin of a convention deck.</summary>
	public class DeckConventionLeaderSkinUpdateTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.DeckLeaderSkinUpdateConvention]; }
		}

		public void SetParameter(int deckId, int skinId, ConventionDeckList conventionDeckList)
		{
			Params = new DeckConventionLeaderSkinUpdateParam { deck_no = deckId, leader_skin_id = skinId };
		}

		public class DeckConventionLeaderSkinUpdateParam : BaseParam
		{
			public int deck_no;
			public int leader_skin_id;
		}
	}
}
