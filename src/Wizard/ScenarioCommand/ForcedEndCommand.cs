/*
 * Scenario command that ends the running scenario with end type Forced, whatever the execution
 * mode, skip included.
 */
namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Ends the scenario at once.
	/// </summary>
	public class ForcedEndCommand : CommandBase
	{
		public NameCommandArgs Args { get; }

		public ForcedEndCommand( CommandCtorParam param ) :
			base( param, typeof( NameCommandArgs ) )
		{
			Args = ( NameCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			ScenarioView.End( ScenarioEndType.Forced );
		}
	}
}
