/*
 * Shows narration text without a speaker. The text goes to the message window with a flag that
 * says whether it is voiced, and to the log with an optional replay callback. The voice plays only
 * outside skip mode, and only when the voice option is on and a voice id exists.
 */
using System;

namespace Wizard.ScenarioCommand
{
	public class NarrationCommand : CommandBase
	{
		public NarrationCommandArgs Args { get; }

		public NarrationCommand( CommandCtorParam param ) :
			base( param, typeof( NarrationCommandArgs ) )
		{
			Args = ( NarrationCommandArgs )this.BaseArgs;
			Info.TextId = Args.TextId;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			var rawText = GetRawText( Args.TextId );
			SetMessageWindowData( rawText, Args.Speed, Args.VoiceId );
			SetMessageLogData( Args.TextId, rawText, Args.VoiceId );
			// The window and the log are filled even in skip mode; only the voice is skipped.
			if( mode != CommandExecutionMode.Skip ) PlayVoice( Args.VoiceId );
		}

		private string GetRawText( string textId )
		{
			string rawText;
			ScenarioSystem.IndividualTextList.TryGetValue( textId, out rawText );
			return rawText;
		}

		private void SetMessageWindowData( string rawText, int? speed, string voiceId )
		{
			ScenarioSystem.MessageWindowData.SetNarration( GetMainText( rawText ), GetMessageSpeed( speed ), voiceId != null );
		}

		private string GetMainText( string rawText )
		{
			return RubyText.ReplaceDotTagToRubyTag( rawText );
		}

		private int GetMessageSpeed( int? speed )
		{
			return ( speed ?? ScenarioSystem.MessageSpeed );
		}

		private void SetMessageLogData( string textId, string rawText, string voiceId )
		{
			ScenarioSystem.LogData.SetNarration( textId, GetLogText( rawText ), GetVoicePlayButtonClickCallback( voiceId ) );
		}

		private string GetLogText( string rawText )
		{
			return RubyText.ReplaceDotTagToRubyTag( RubyText.RemoveRubyTag( rawText ) );
		}

		private Action GetVoicePlayButtonClickCallback( string voiceId )
		{
			// The voice option is read when the narration runs, not when the log button is
			// clicked, and null means the log entry gets no replay action.
			return ( !ScenarioSystem.Option.IsPlayVoice || ( voiceId == null ) ) ? null : () => ScenarioSystem.PlayLogVoice( voiceId );
		}

		private void PlayVoice( string voiceId )
		{
			if( ScenarioSystem.Option.IsPlayVoice && ( voiceId != null ) )
			{
				ScenarioSystem.PlayVoice( voiceId );
			}
		}
	}
}
