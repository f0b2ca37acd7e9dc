/*
 * Builds the request that reports a whole chapter finished, choosing its endpoint by story type.
 * On success it stores the achieved mission rewards through StoryFinishTask's shared reader.
 */
using Cute;

namespace Wizard.Story
{
	/// <summary>Reports the end of every sub chapter of the selected chapter at once.</summary>
	public class StoryAllFinishTask : BaseTask
	{
		public StoryAllFinishTask(SelectedStoryInfo storyInfo, bool isSuccess)
		{
			// Event and limited stories have their own endpoints; every other story type uses the
			// main story's.
			type = storyInfo.StoryType == StoryType.EventStory ? ApiType.Type.EventStoryAllFinish
				: storyInfo.StoryType == StoryType.LimitedStory ? ApiType.Type.LimitedStoryAllFinish : ApiType.Type.StoryAllFinish;
			// A chapter with no chara id sends 0.
			Params = new StoryAllFinishParam {
				story_section_id = storyInfo.SectionId,
				chapter_id = storyInfo.ChapterId,
				chara_id = storyInfo.ChapterCharaId ?? 0,
				is_success = isSuccess,
			};
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result == (int)Manager.Result.OK) {
				StoryFinishTask.ReadAchievedRewards(ResponseData["data"]);
			}
			return result;
		}

		public class StoryAllFinishParam : BaseParam
		{
			public int story_section_id;
			public int chapter_id;
			public int chara_id;
			public bool is_success;
		}
	}
}
