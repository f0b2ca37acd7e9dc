namespace Wizard
{
	/// <summary>How far the player is through the tutorial; 100 is the end.</summary>
	public class UserTutorial
	{
		public int tutorial_step;
		/// <summary>The step of the tutorial chapter replayed from the story.</summary>
		public int tutorial_replay_step;

		public int TutorialStep {
			get { return tutorial_step; }
		}

		/// <summary>True when every resource is downloaded up front, not only the tutorial's.</summary>
		public bool NeedAllResource;
	}
}
