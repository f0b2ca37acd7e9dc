namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Jumps to the tag when the scenario's result so far is the one named.
	/// </summary>
	public class TransitionConditionCommand : CommandBase
	{
		public TransitionConditionCommandArgs Args { get; }

		public TransitionConditionCommand( CommandCtorParam param ) :
			base( param, typeof( TransitionConditionCommandArgs ) )
		{
			Args = ( TransitionConditionCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			if( ScenarioSystem.Result == Args.Result ) CommandController.JumpToTag( Args.Tag );
		}
	}
}
