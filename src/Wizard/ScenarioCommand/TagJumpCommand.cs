/*
 * Copies the slot-0 tag name into Info.NextTag during construction; DerivedExecute is empty, so
 * executing the command adds no further work.
 */
namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Jumps to the tag in slot 0.
	/// </summary>
	public class TagJumpCommand : CommandBase
	{
		public NameCommandArgs Args { get; }

		public TagJumpCommand( CommandCtorParam param ) :
			base( param, typeof( NameCommandArgs ) )
		{
			Args = ( NameCommandArgs )this.BaseArgs;
			Info.NextTag = Args.Name;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{

		}
	}
}
