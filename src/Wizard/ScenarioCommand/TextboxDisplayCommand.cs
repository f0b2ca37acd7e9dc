/*
 * Scenario command that shows the message window when slot 1 is SHOW.ON and hides it for any other
 * value, also while skipping.
 */
namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Shows or hides the message window (slot 1).
	/// </summary>
	public class TextboxDisplayCommand : CommandBase
	{
		public DisplayCommandArgs Args { get; }

		public TextboxDisplayCommand( CommandCtorParam param ) :
			base( param, typeof( DisplayCommandArgs ) )
		{
			Args = ( DisplayCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			ScenarioView.SetActiveMessageWindow( Args.IsDisplay == ScenarioFormat.SHOW.ON );
		}
	}
}
