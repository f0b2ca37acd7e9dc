namespace Wizard
{
	/// <summary>How far the player is through the tutorial; 100 is the end.</summary>
	public class UserTutorial
	{
		public int tutorial_step;
	}
}
