/*
 * Scenario command that switches the background to the name in its args, which must be in the
 * background table.
 */
namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Shows the named background.
	/// </summary>
	public class BgCommand : CommandBase
	{
		public NameCommandArgs Args { get; }

		public BgCommand( CommandCtorParam param ) :
			base( param, typeof( NameCommandArgs ) )
		{
			Args = ( NameCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			ScenarioView.Background.SetBg( Args.Name );
		}
	}
}
