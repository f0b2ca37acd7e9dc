/*
 * Scenario command that starts the environment sound named in slot 0 through the game's sound
 * manager, passing slot 1's fade seconds; it runs in every execution mode, skip included.
 */
namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Plays the named environment sound.
	/// </summary>
	public class EnvSoundPlayCommand : CommandBase
	{
		public SoundPlayCommandArgs Args { get; }

		public EnvSoundPlayCommand( CommandCtorParam param ) :
			base( param, typeof( SoundPlayCommandArgs ) )
		{
			Args = ( SoundPlayCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			var soundMgr = GameMgr.GetIns().GetSoundMgr();
			soundMgr.PlayEnvSound( Args.Name, Args.FadeSec );
		}
	}
}
