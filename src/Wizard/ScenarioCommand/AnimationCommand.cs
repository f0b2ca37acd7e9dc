/*
 * Scenario command that asks the view for the animation named in its args and plays it at once,
 * ignoring the execution mode.
 */
namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Creates and plays the named animation.
	/// </summary>
	public class AnimationCommand : CommandBase
	{
		public NameCommandArgs Args { get; }

		public AnimationCommand( CommandCtorParam param ) :
			base( param, typeof( NameCommandArgs ) )
		{
			Args = ( NameCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			ScenarioView.CreateAnimation( Args.Name ).Play();
		}
	}
}
