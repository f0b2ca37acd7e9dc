using Cute;

namespace Wizard
{
	/// <summary>Logs a quest battle's start: the story, when the story and the battle began, and the frame rate.</summary>
	public class QuestStartLogTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.StoryStartLog]; }
		}

		public void SetParameter(int storyId, long beginBattleTime, long beginStoryTime, int fps)
		{
			Params = new QuestStartLogParam {
				story_id = storyId,
				begin_battle_time = beginBattleTime,
				begin_story_time = beginStoryTime,
				fps = fps,
			};
		}

		public class QuestStartLogParam : BaseParam
		{
			public int story_id;
			public long begin_battle_time;
			public long begin_story_time;
			public int fps;
		}
	}
}
