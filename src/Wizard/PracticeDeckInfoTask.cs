using Cute;

namespace Wizard
{
	/// <summary>Gets the player's decks that may be chosen for a practice battle.</summary>
	public class PracticeDeckInfoTask : BaseTask
	{
		public DeckGroupListData DeckGroupListData { get; private set; }

		public PracticeDeckInfoTask()
		{
			type = ApiType.Type.PracticeDeckInfo;
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result == (int)Manager.Result.OK) {
				DeckGroupListData = new DeckGroupListData(ResponseData["data"]["deck_list"]);
			}
			return result;
		}
	}
}
