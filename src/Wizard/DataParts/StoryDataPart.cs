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

		/// <summary>The story's masters shipped under Resources/Csv, each read on its first use.</summary>
		public partial class MasterData
		{
			List<TutorialAreaSelectData> m_TutorialAreaSelectList;
			StoryAISettingDataSet m_StoryAISettingList;

			/// <summary>The tutorial's chapters, which the server does not send.</summary>
			public List<TutorialAreaSelectData> TutorialAreaSelectList {
				get { return m_TutorialAreaSelectList ?? (m_TutorialAreaSelectList = LoadCommonList<TutorialAreaSelectData>("Csv/tutorial_area_select")); }
			}

			/// <summary>The story battles' enemy AI settings by enemy AI id.</summary>
			public StoryAISettingDataSet StoryAISettingList {
				get {
					if (m_StoryAISettingList == null) {
						m_StoryAISettingList = new StoryAISettingDataSet();
						LoadCommonList<StoryAISettingData>("Csv/story_ai_setting").ForEach(m_StoryAISettingList.AddData);
					}
					return m_StoryAISettingList;
				}
			}
		}
	}
}
