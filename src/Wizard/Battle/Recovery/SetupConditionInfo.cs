namespace Wizard.Battle.Recovery
{
	/// <summary>What a recovered battle needs to be set up again, as saved when it started.</summary>
	public class SetupConditionInfo
	{
		public bool ScenarioDeckIsPreBuild { get; set; }
		public bool ScenarioDeckIsTrial { get; set; }
		public Story.StoryRecoveryData StoryRecoveryData { get; set; }
	}
}
