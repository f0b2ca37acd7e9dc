/*
 * Sends the leader skin chosen for one deck: SetParameter fills Params, and Url joins the server
 * address with this API's path.
 */
using Cute;

namespace Wizard
{
	/// <summary>Sets the leader skin of a deck of a format.</summary>
	public class DeckLeaderSkinUpdateTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.DeckLeaderSkinUpdate]; }
		}

		public void SetParameter(int deckId, int skinId, Format format)
		{
			// format goes as the enum's int, so Rotation is sent as 2.
			Params = new DeckLeaderSkinUpdateParam { deck_no = deckId, leader_skin_id = skinId, format = (int)format };
		}

		public class DeckLeaderSkinUpdateParam : BaseParam
		{
			public int deck_no;
			public int leader_skin_id;
			public int format;
		}
	}
}
