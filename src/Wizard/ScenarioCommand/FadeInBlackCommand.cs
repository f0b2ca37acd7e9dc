/*
 * Fades the scenario screen in from black over TimeSec seconds, once the base class's delayed
 * execution runs it.
 */
namespace Wizard.ScenarioCommand
{
	public class FadeInBlackCommand : CommandBase
	{
		public FadeCommandArgs Args { get; }

		public FadeInBlackCommand( CommandCtorParam param ) :
			base( param, typeof( FadeCommandArgs ) )
		{
			Args = ( FadeCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			FadeIn( mode, Args.TimeSec );
		}

		private void FadeIn( CommandExecutionMode mode, float timeSec )
		{
			// スキップ中はフェード時間0とする
			var fadeSec = ( mode == CommandExecutionMode.Skip ) ? 0.0f : timeSec;
			ScenarioView.FadeIn_Black( fadeSec );
		}
	}
}
