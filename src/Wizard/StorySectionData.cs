using LitJson;

namespace Wizard
{
	/// <summary>A story section (a book of chapters) as the story section API sends it.</summary>
	public class StorySectionData
	{
		/// <summary>Section ids of the tutorial story and of its replay.</summary>
		public const int TUTORIAL_SECTION_ID = 0;
		public const int TUTORIAL_REPLAY_SECTION_ID = 1;

		public int Id { get; }
		public string Name { get; }
		/// <summary>True when the leader is chosen before the chapters (class selection page).</summary>
		public bool IsLeaderSelect { get; }
		/// <summary>The view scene that shows the section's chapters: the area map or the flow chart.</summary>
		public UIManager.ViewScene ChapterSelectionView { get; }

		public bool IsTutorial => Id == TUTORIAL_SECTION_ID;
		public bool IsTutorialReplay => Id == TUTORIAL_REPLAY_SECTION_ID;
		public bool IsTutorialCategory => IsTutorial || IsTutorialReplay;

		public StorySectionData(int id, string name, bool isLeaderSelect, UIManager.ViewScene chapterSelectionView)
		{
			Id = id;
			Name = name;
			IsLeaderSelect = isLeaderSelect;
			ChapterSelectionView = chapterSelectionView;
		}

		public StorySectionData(JsonData json)
			: this(json["story_section_id"].ToInt(), json["name"].ToString(), json["is_leader_select"].ToBoolean(),
				json.ContainsKey("is_flow_chart") && json["is_flow_chart"].ToBoolean() ? UIManager.ViewScene.StoryChapterSelection : UIManager.ViewScene.AreaSelect)
		{
		}
	}
}
