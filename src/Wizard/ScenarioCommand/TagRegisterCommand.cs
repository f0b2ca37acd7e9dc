namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Marks its place with the tag in slot 0; a jump to the tag goes on after it.
	/// </summary>
	public class TagRegisterCommand : CommandBase
	{
		public NameCommandArgs Args { get; }

		public TagRegisterCommand( CommandCtorParam param ) :
			base( param, typeof( NameCommandArgs ) )
		{
			Args = ( NameCommandArgs )this.BaseArgs;
			Info.Tag = Args.Name;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{

		}
	}
}
