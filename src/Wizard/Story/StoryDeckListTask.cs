/*
 * Requests the decks usable in one story. On success it wraps the response's deck_list as
 * DeckGroupListData.
 */
using Cute;

namespace Wizard.Story
{
	/// <summary>Gets the player's decks that may be chosen for a story battle.</summary>
	public class StoryDeckListTask : BaseTask
	{
		/// <summary>
		/// Stays null until a successful response is parsed.
		/// </summary>
		public DeckGroupListData DeckGroupListData { get; private set; }

		public StoryDeckListTask(SelectedStoryInfo storyInfo, int storyId)
		{
			// Only event stories have their own endpoint; limited stories use the main story's.
			type = storyInfo.StoryType == StoryType.EventStory ? ApiType.Type.EventStoryGetDeckList : ApiType.Type.StoryGetDeckList;
			Params = new StoryDeckListParam { story_id = storyId };
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result == (int)Manager.Result.OK) {
				DeckGroupListData = new DeckGroupListData(ResponseData["data"]["deck_list"]);
			}
			return result;
		}

		public class StoryDeckListParam : BaseParam
		{
			public int story_id;
		}
	}
}
