namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Shakes the background for the time in slot 0; not while skipping.
	/// </summary>
	public class BgShakeCommand : CommandBase
	{
		public SoundStopCommandArgs Args { get; }

		public BgShakeCommand( CommandCtorParam param ) :
			base( param, typeof( SoundStopCommandArgs ) )
		{
			Args = ( SoundStopCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			if( mode == CommandExecutionMode.Skip ) return;
			iTween.MoveFrom( ScenarioView.Background.gameObject, iTween.Hash( "y", 0.05f, "time", Args.FadeSec, "islocal", true ) );
		}
	}
}
