namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Plays the named SE (cue sheet and cue share the name); not while skipping.
	/// </summary>
	public class SePlayCommand : CommandBase
	{
		public SoundPlayCommandArgs Args { get; }

		public SePlayCommand( CommandCtorParam param ) :
			base( param, typeof( SoundPlayCommandArgs ) )
		{
			Args = ( SoundPlayCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			if( mode != CommandExecutionMode.Skip ) GameMgr.GetIns().GetSoundMgr().PlaySeByStr( Args.Name, Args.Name );
		}
	}
}
