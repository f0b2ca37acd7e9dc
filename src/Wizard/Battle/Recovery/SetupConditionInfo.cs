using System.Collections.Generic;

namespace Wizard.Battle.Recovery
{
	/// <summary>What a recovered battle needs to be set up again, as saved when it started.</summary>
	public class SetupConditionInfo
	{
		public bool ScenarioDeckIsPreBuild { get; set; }
		public bool ScenarioDeckIsTrial { get; set; }
		public Story.StoryRecoveryData StoryRecoveryData { get; set; }
		/// <summary>The cards of the player's deck, as the battle was set up with them.</summary>
		public List<int> PlayerDeckCardIds { get; set; }
	}
}
