namespace Wizard
{
	/// <summary>A row of the tutorial chapter master: the tutorial's chapters are not sent by the server.</summary>
	public class TutorialAreaSelectData
	{
		public int chapter_id;
		public int story_id;
		public bool exists_battle;
		public int tutorial_step;
		public int enemy_ai_id;

		/// <summary>
		/// A master row: chapter id, story id, battle (1) or none (0), the tutorial step the chapter's
		/// story ends at, the enemy AI id (story AI setting) of its battle.
		/// </summary>
		public TutorialAreaSelectData(string[] columns)
		{
			chapter_id = int.Parse(columns[0]);
			story_id = int.Parse(columns[1]);
			exists_battle = columns[2] == "1";
			tutorial_step = int.Parse(columns[3]);
			enemy_ai_id = int.Parse(columns[4]);
		}
	}
}
