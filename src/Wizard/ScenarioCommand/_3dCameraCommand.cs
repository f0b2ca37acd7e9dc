namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Turns the 3D character camera on or off.
	/// </summary>
	public class _3dCameraCommand : CommandBase
	{
		public DisplayCommandArgs Args { get; }

		public _3dCameraCommand( CommandCtorParam param ) :
			base( param, typeof( DisplayCommandArgs ) )
		{
			Args = ( DisplayCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			ScenarioView.Get3dCamera().gameObject.SetActive( Args.IsDisplay == ScenarioFormat.SHOW.ON );
		}
	}
}
