namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Stops the environment sound over the fade time.
	/// </summary>
	public class EnvSoundStopCommand : CommandBase
	{
		public SoundStopCommandArgs Args { get; }

		public EnvSoundStopCommand( CommandCtorParam param ) :
			base( param, typeof( SoundStopCommandArgs ) )
		{
			Args = ( SoundStopCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			var soundMgr = GameMgr.GetIns().GetSoundMgr();
			soundMgr.StopEnvSound( Args.FadeSec );
		}
	}
}
