namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Sets the BGM volume over the fade time.
	/// </summary>
	public class BgmVolumeCommand : CommandBase
	{
		public VolumeCommandArgs Args { get; }

		public BgmVolumeCommand( CommandCtorParam param ) :
			base( param, typeof( VolumeCommandArgs ) )
		{
			Args = ( VolumeCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			var soundMgr = GameMgr.GetIns().GetSoundMgr();
			soundMgr.SetBgmVolume( Args.Volume, Args.FadeSec );
		}
	}
}
