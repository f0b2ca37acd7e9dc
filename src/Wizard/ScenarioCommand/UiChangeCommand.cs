namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Changes the UI display mode (slot 0 its integer value).
	/// </summary>
	public class UiChangeCommand : CommandBase
	{
		public NameCommandArgs Args { get; }

		public UiChangeCommand( CommandCtorParam param ) :
			base( param, typeof( NameCommandArgs ) )
		{
			Args = ( NameCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			ScenarioView.ChangeDispUiType( ( ScenarioFormat.DISP_UI_TYPE )int.Parse( Args.Name ) );
		}
	}
}
