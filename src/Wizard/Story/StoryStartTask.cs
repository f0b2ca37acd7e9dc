/*
 * Builds the request that starts the selected chapter or sub-chapter with the chosen deck. The
 * endpoint follows the story type.
 */
using Cute;

namespace Wizard.Story
{
	/// <summary>Tells the server that the selected chapter starts, with the deck chosen for its battle.</summary>
	public class StoryStartTask : BaseTask
	{
		public StoryStartTask(SelectedStoryInfo storyInfo, DeckData deckData)
		{
			type = storyInfo.StoryType == StoryType.EventStory ? ApiType.Type.EventStoryStart
				: storyInfo.StoryType == StoryType.LimitedStory ? ApiType.Type.LimitedStoryStart : ApiType.Type.StoryStart;
			// Only the first of the start story ids is sent. A missing sub-chapter or chara sends
			// 0, and a null deck sends deck number 0 and format 0.
			Params = new StoryStartParam {
				story_section_id = storyInfo.SectionId,
				chapter_id = storyInfo.ChapterId,
				story_id = storyInfo.StartStoryIds[0],
				sub_chapter_id = storyInfo.SubChapterId ?? 0,
				chara_id = storyInfo.ChapterCharaId ?? 0,
				deck_no = deckData != null ? deckData.GetDeckID() : 0,
				deck_format = deckData != null ? (int)deckData.Format : 0,
			};
		}

		public class StoryStartParam : BaseParam
		{
			public int story_section_id;
			public int chapter_id;
			public int story_id;
			public int sub_chapter_id;
			public int chara_id;
			public int deck_no;
			public int deck_format;
		}
	}
}
