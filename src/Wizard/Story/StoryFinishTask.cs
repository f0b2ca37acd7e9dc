using Cute;
using LitJson;
using Wizard.Scripts.Network.Data.TaskData.Arena;

namespace Wizard.Story
{
	/// <summary>Reports the end of the selected chapter; the missions it achieved go to Data.StoryFinish.</summary>
	public class StoryFinishTask : BaseTask
	{
		readonly SelectedStoryInfo _storyInfo;

		public StoryFinishTask(SelectedStoryInfo storyInfo)
		{
			_storyInfo = storyInfo;
			type = storyInfo.StoryType == StoryType.EventStory ? ApiType.Type.EventStoryFinish
				: storyInfo.StoryType == StoryType.LimitedStory ? ApiType.Type.LimitedStoryFinish : ApiType.Type.StoryFinish;
		}

		/// <summary>The report of a chapter played with no battle, cleared or not.</summary>
		public void SetParameterNoBattle(bool isSuccess)
		{
			Params = new StoryFinishParam {
				story_section_id = _storyInfo.SectionId,
				chapter_id = _storyInfo.ChapterId,
				story_id = _storyInfo.StoryId,
				sub_chapter_id = _storyInfo.SubChapterId ?? 0,
				chara_id = _storyInfo.ChapterCharaId ?? 0,
				is_success = isSuccess,
			};
		}

		/// <summary>The report of a chapter's battle: cleared when the battle is won.</summary>
		public void SetParameter(bool isWin)
		{
			SetParameterNoBattle(isWin);
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result == (int)Manager.Result.OK) {
				ReadAchievedRewards(ResponseData["data"]);
			}
			return result;
		}

		/// <summary>Keeps the mission rewards the report achieved.</summary>
		public static void ReadAchievedRewards(JsonData data)
		{
			Data.StoryFinish = new StoryFinish();
			if (data.ContainsKey("achieved_info")) {
				foreach (JsonData reward in data["achieved_info"]["reward_list"]) {
					Data.StoryFinish.data.AchievedInfo._rewards.Add(new Reward(reward));
				}
			}
		}

		public class StoryFinishParam : BaseParam
		{
			public int story_section_id;
			public int chapter_id;
			public int story_id;
			public int sub_chapter_id;
			public int chara_id;
			public bool is_success;
		}
	}
}
