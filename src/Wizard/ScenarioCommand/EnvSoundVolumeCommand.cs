namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Sets the environment sound volume over the fade time.
	/// </summary>
	public class EnvSoundVolumeCommand : CommandBase
	{
		public VolumeCommandArgs Args { get; }

		public EnvSoundVolumeCommand( CommandCtorParam param ) :
			base( param, typeof( VolumeCommandArgs ) )
		{
			Args = ( VolumeCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			var soundMgr = GameMgr.GetIns().GetSoundMgr();
			soundMgr.SetEnvSoundVolume( Args.Volume, Args.FadeSec );
		}
	}
}
