/*
 * Scenario command that starts the BGM named in its args with its fade time through the game's
 * sound manager, ignoring the execution mode.
 */
namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Plays the named BGM.
	/// </summary>
	public class BgmPlayCommand : CommandBase
	{
		public SoundPlayCommandArgs Args { get; }

		public BgmPlayCommand( CommandCtorParam param ) :
			base( param, typeof( SoundPlayCommandArgs ) )
		{
			Args = ( SoundPlayCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			var soundMgr = GameMgr.GetIns().GetSoundMgr();
			soundMgr.PlayBgmByStr( Args.Name, Args.FadeSec );
		}
	}
}
