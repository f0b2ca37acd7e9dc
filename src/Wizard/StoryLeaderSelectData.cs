namespace Wizard
{
	/// <summary>A leader the story lets the player choose, by class.</summary>
	public class StoryLeaderSelectData
	{
		public int ClassId;
	}
}
