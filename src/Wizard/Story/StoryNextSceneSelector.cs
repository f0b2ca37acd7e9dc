namespace Wizard.Story
{
	/// <summary>
	/// Chooses the scene after a story battle. It remembers whether a pre-built deck was used in
	/// the story, to offer buying it once.
	/// </summary>
	public static class StoryNextSceneSelector
	{
		/// <summary>True once a pre-built deck has been used since the chapter selection opened.</summary>
		public static bool IsUsedPreBuildDeck { get; set; }

		public static void ResetHistoryOfUsingPreBuildDeck()
		{
			IsUsedPreBuildDeck = false;
		}
	}
}
