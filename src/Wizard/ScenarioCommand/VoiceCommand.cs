namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Plays the named voice when voices are on; not while skipping.
	/// </summary>
	public class VoiceCommand : CommandBase
	{
		public SoundPlayCommandArgs Args { get; }

		public VoiceCommand( CommandCtorParam param ) :
			base( param, typeof( SoundPlayCommandArgs ) )
		{
			Args = ( SoundPlayCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			if( mode != CommandExecutionMode.Skip && ScenarioSystem.Option.IsPlayVoice ) ScenarioSystem.PlayVoice( Args.Name );
		}
	}
}
