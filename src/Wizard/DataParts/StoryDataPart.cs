using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The story chosen for the coming scenes (section, leader, chapter).</summary>
		public static Story.SelectedStoryInfo SelectedStoryInfo { get; set; }

		/// <summary>The chapters of the current section as the story info API last sent them.</summary>
		public static StoryInfoData StoryInfo { get; } = new StoryInfoData();

		/// <summary>The story sections as the story section API last sent them.</summary>
		public static StorySectionList StorySection { get; } = new StorySectionList();

		/// <summary>The last chapter finish report's result.</summary>
		public static StoryFinish StoryFinish { get; set; } = new StoryFinish();

		public class StoryInfoData
		{
			public List<StoryChapterData> ChapterDataList { get; set; } = new List<StoryChapterData>();
			public bool IsPreBuildDeck { get; set; }
			public bool IsTrialDeck { get; set; }
			public bool IsStoryBattleDone { get; set; }

			public StoryChapterData FindChapterData(int chapterId)
			{
				return ChapterDataList.Find(x => x.ChapterId == chapterId);
			}
		}

		public class StorySectionList
		{
			public List<StorySectionData> DataList { get; } = new List<StorySectionData>();

			public StorySectionData GetSectionData(int sectionId)
			{
				return DataList.Find(x => x.Id == sectionId);
			}
		}

		public partial class MasterData
		{
			/// <summary>The tutorial's chapters, which the server does not send.</summary>
			public List<TutorialAreaSelectData> TutorialAreaSelectList = new List<TutorialAreaSelectData>();
			public StoryAISettingDataSet StoryAISettingList = new StoryAISettingDataSet();
		}
	}
}
