/*
 * Scenario command that stops all SEs through the game's sound manager, passing slot 0's fade
 * seconds; unlike SE play, it also runs while skipping.
 */
namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Stops every SE over the fade time.
	/// </summary>
	public class SeStopCommand : CommandBase
	{
		public SoundStopCommandArgs Args { get; }

		public SeStopCommand( CommandCtorParam param ) :
			base( param, typeof( SoundStopCommandArgs ) )
		{
			Args = ( SoundStopCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			var soundMgr = GameMgr.GetIns().GetSoundMgr();
			soundMgr.StopSeAll( Args.FadeSec );
		}
	}
}
