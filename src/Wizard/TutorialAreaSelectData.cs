namespace Wizard
{
	/// <summary>A row of the tutorial chapter master: the tutorial's chapters are not sent by the server.</summary>
	public class TutorialAreaSelectData
	{
		public int chapter_id;
		public int story_id;
		public bool exists_battle;
		public int tutorial_step;
	}
}
