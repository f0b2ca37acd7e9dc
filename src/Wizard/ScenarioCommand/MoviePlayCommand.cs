/*
 * Starts a subtitled movie by id and reports its end to the scenario system. In skip mode it plays
 * nothing and reports the end immediately, so the scenario still receives the end notification.
 */
using static Cute.Toolbox;
using UnityEngine;

namespace Wizard.ScenarioCommand
{
	public class MoviePlayCommand : CommandBase
	{
		public MoviePlayCommandArgs Args { get; }

		public MoviePlayCommand( CommandCtorParam param ) :
			base( param, typeof( MoviePlayCommandArgs ) )
		{
			Args = ( MoviePlayCommandArgs)this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			if( mode != CommandExecutionMode.Skip )
			{
				PlayMovie( Args.ID );
			}
			else
			{
				ScenarioSystem.OnEndPlayMovie();	// スキップ中は、動画を再生せず終了通知
			}
		}

		private void PlayMovie( string id )
		{
			// The end callback is registered before playback starts.
			MovieManager.SetCallbackEnd( ScenarioSystem.OnEndPlayMovie );								// 再生終了通知
			MovieManager.PlayWithSubtitles( ScenarioSystem.MovieSubtitlesList[id] );	// 指定ムービー再生
			Screen.sleepTimeout = ( int )SleepTimeout.NeverSleep;							// ムービー再生中はオートスリープ禁止
			ResourcesManager.RequestDownloadStopForMovie();									// 再生中はダウンロード停止
		}
	}
}
