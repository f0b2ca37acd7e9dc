/*
 * Sets the movie volume from argument 0 through the sound manager. Skip mode makes no difference,
 * and an absent argument sets the volume to 0.
 */
namespace Wizard.ScenarioCommand
{
	public class MovieVolumeCommand : CommandBase
	{
		public MovieVolumeCommandArgs Args { get; }

		public MovieVolumeCommand( CommandCtorParam param ) :
			base( param, typeof( MovieVolumeCommandArgs ) )
		{
			Args = ( MovieVolumeCommandArgs)this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			SetVolume( Args.Volume );
		}

		private void SetVolume( float volume )
		{
			GameMgr.GetIns().GetSoundMgr().SetMovieVolume( volume );	// 動画優先のため、ムービーの音量は再生中も可変できる
		}
	}
}
