/*
 * Fades the scenario screen out to white over TimeSec seconds, once the base class's delayed
 * execution runs it.
 */
namespace Wizard.ScenarioCommand
{
	public class FadeOutWhiteCommand : CommandBase
	{
		public FadeCommandArgs Args { get; }

		public FadeOutWhiteCommand( CommandCtorParam param ) :
			base( param, typeof( FadeCommandArgs ) )
		{
			Args = ( FadeCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			FadeOut( mode, Args.TimeSec );
		}

		private void FadeOut( CommandExecutionMode mode, float timeSec )
		{
			// スキップ中はフェード時間0とする
			var fadeSec = ( mode == CommandExecutionMode.Skip ) ? 0.0f : timeSec;
			ScenarioView.FadeOut_White( fadeSec );
		}
	}
}
