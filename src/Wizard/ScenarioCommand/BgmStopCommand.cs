/*
 * Scenario command that stops the current BGM over the fade time from its args, passing no
 * follow-up action, ignoring the execution mode.
 */
namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Stops the BGM over the fade time.
	/// </summary>
	public class BgmStopCommand : CommandBase
	{
		public SoundStopCommandArgs Args { get; }

		public BgmStopCommand( CommandCtorParam param ) :
			base( param, typeof( SoundStopCommandArgs ) )
		{
			Args = ( SoundStopCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			var soundMgr = GameMgr.GetIns().GetSoundMgr();
			soundMgr.StopBGM( null, Args.FadeSec );
		}
	}
}
