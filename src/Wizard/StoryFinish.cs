namespace Wizard
{
	/// <summary>What the last chapter finish report gave back: the mission rewards it achieved.</summary>
	public class StoryFinish
	{
		public StoryFinishDetail data = new StoryFinishDetail();
	}

	public class StoryFinishDetail
	{
		public AchievedInfo AchievedInfo = new AchievedInfo();
	}
}
