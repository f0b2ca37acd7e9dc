namespace Wizard
{
	/// <summary>The player's choices for playing a scenario.</summary>
	public class ScenarioOption
	{
		/// <summary>Whether the characters' voices are played.</summary>
		public bool IsPlayVoice { get; set; }
	}
}
