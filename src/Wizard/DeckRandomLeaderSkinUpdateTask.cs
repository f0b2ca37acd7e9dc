using Cute;

namespace Wizard
{
	/// <summary>Makes a deck roll its leader skin from the given skins; the server answers with the skin rolled.</summary>
	public class DeckRandomLeaderSkinUpdateTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.DeckRandomLeaderSkinUpdate]; }
		}

		/// <summary>The skin the server rolled for the deck.</summary>
		public int SelectedSkinId { get; private set; }

		public void SetParameter(Format format, int deckId, int[] skinIds)
		{
			Params = new DeckRandomLeaderSkinUpdateParam { format = (int)format, deck_no = deckId, leader_skin_id_array = skinIds };
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			SelectedSkinId = ResponseData["data"]["leader_skin_id"].ToInt();
			return result;
		}

		public class DeckRandomLeaderSkinUpdateParam : BaseParam
		{
			public int format;
			public int deck_no;
			public int[] leader_skin_id_array;
		}
	}
}
