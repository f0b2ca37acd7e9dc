namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Fades the current BGM out and the named one in.
	/// </summary>
	public class BgmCrossFadeCommand : CommandBase
	{
		public SoundPlayCommandArgs Args { get; }

		public BgmCrossFadeCommand( CommandCtorParam param ) :
			base( param, typeof( SoundPlayCommandArgs ) )
		{
			Args = ( SoundPlayCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			var soundMgr = GameMgr.GetIns().GetSoundMgr();
			soundMgr.StopBGM( () => soundMgr.PlayBgmByStr( Args.Name, Args.FadeSec ), Args.FadeSec );
		}
	}
}
