namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Marks where a skip stops (the end mark).
	/// </summary>
	public class SkipEndCommand : CommandBase
	{
		public NameCommandArgs Args { get; }

		public SkipEndCommand( CommandCtorParam param ) :
			base( param, typeof( NameCommandArgs ) )
		{
			Args = ( NameCommandArgs )this.BaseArgs;
			Info.SkipEndType = ScenarioSkipEndType.EndMark;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{

		}
	}
}
