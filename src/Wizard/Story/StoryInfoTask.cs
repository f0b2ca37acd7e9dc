/*
 * Requests the chapters of the selected section for its leader. It then replaces Data.StoryInfo's
 * chapter list with one StoryChapterData per entry of chapter_list.
 */
using Cute;
using LitJson;
using System.Collections.Generic;

namespace Wizard.Story
{
	/// <summary>Gets the chapters of the selected section and the player's progress in them into Data.StoryInfo.</summary>
	public class StoryInfoTask : BaseTask
	{
		public StoryInfoTask(SelectedStoryInfo storyInfo)
		{
			type = storyInfo.StoryType == StoryType.EventStory ? ApiType.Type.EventStoryInfo
				: storyInfo.StoryType == StoryType.LimitedStory ? ApiType.Type.LimitedStoryInfo : ApiType.Type.StoryInfo;
			// A section without a chosen leader sends chara id 0.
			Params = new StoryInfoParam {
				story_section_id = storyInfo.SectionId,
				chara_id = storyInfo.SectionCharaId ?? 0,
			};
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData list = ResponseData["data"]["chapter_list"];
			// The chapters are built in a new list and assigned only at the end. A failed result,
			// or a chapter that throws while being read, leaves the previous list in place.
			var chapters = new List<StoryChapterData>();
			for (int i = 0; i < list.Count; i++) {
				chapters.Add(new StoryChapterData(list[i]));
			}
			Data.StoryInfo.ChapterDataList = chapters;
			return result;
		}

		public class StoryInfoParam : BaseParam
		{
			public int story_section_id;
			public int chara_id;
		}
	}
}
