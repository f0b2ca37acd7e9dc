/*
 * Shows one line of character dialogue. It looks up the message entry by ID, resolves the speaker
 * name and the text, fills the message window and the log, and then brings the speaker forward
 * among characters of the same group. The constructor copies TextId into Info before anything
 * runs.
 */
using System;

namespace Wizard.ScenarioCommand
{
	public class MessageCommand : CommandBase
	{
		public MessageCommandArgs Args { get; }

		public MessageCommand( CommandCtorParam param ) : base( param, typeof( MessageCommandArgs ) )
		{
			Args = ( MessageCommandArgs)this.BaseArgs;

			Info.TextId = Args.TextId;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			// ひとりしゃべり(idが"-")のときはメッセージ表示処理を行わない
			if( Args.TextId == null ) return;

			var data	= GetMessageData( Args.ID );
			var name	= GetName( data.NameTextId );
			var rawText	= GetRawText( Args.TextId );
			SetMessageWindowData( name, rawText, Args.Speed );
			SetMessageLogData( name, Args.TextId, rawText );
			ControlCharaLayer( data.CharaId );
		}

		private ScenarioData.MessageData GetMessageData( string id )
		{
			return ScenarioSystem.MessageList[id];
		}

		private string GetName( string nameId )
		{
			string name;
			// A missing name id yields null instead of an exception.
			ScenarioSystem.NameTextList.TryGetValue( nameId, out name );
			return name;
		}

		private string GetRawText( string textId )
		{
			string rawText;
			ScenarioSystem.IndividualTextList.TryGetValue( textId, out rawText );
			return rawText;
		}

		private void SetMessageWindowData( string name, string rawText, int? speed )
		{
			ScenarioMessageWindowData data = ScenarioSystem.MessageWindowData;
			data.SetName( name );
			// The window text only converts dot tags; the speed falls back to the scenario default
			// when argument 2 is absent.
			data.SetMessage( GetMainText( rawText ), GetMessageSpeed( speed ) );
		}

		private string GetMainText( string rawText )
		{
			return RubyText.ReplaceDotTagToRubyTag( rawText );
		}

		private int GetMessageSpeed( int? speed )
		{
			return ( speed ?? ScenarioSystem.MessageSpeed );
		}

		private void SetMessageLogData( string name , string textId, string rawText )
		{
			ScenarioLogData data = ScenarioSystem.LogData;
			data.SetName( name );
			data.SetMessage( textId, GetLogText( rawText ) );
		}

		private string GetLogText( string rawText )
		{
			// Unlike the window text, the log removes ruby tags before converting dot tags.
			return RubyText.ReplaceDotTagToRubyTag( RubyText.RemoveRubyTag( rawText ) );
		}

		private void ControlCharaLayer( String messageCharaId )
		{
			// ひとりしゃべり(IDが"-")だとプレイヤーがしゃべったことになるので、暗める判定を行わない
			if( messageCharaId == "-" ) return;

			var charaList	= ScenarioSystem.CharaList;
			var group		= charaList[messageCharaId].Group;
			// Only characters in the speaker's group change. For example, with A and B in group 1
			// and C in group 2, A speaking puts A at FRONT and B at BACK, and leaves C untouched.
			foreach( var id in charaList.Keys )
			{
				var chara = charaList[id];
				if( chara.Group == group )
				{
					chara.SetLayer( id == messageCharaId ? ScenarioFormat.CHARA_LAYER.FRONT : ScenarioFormat.CHARA_LAYER.BACK );
				}
			}
		}
	}
}
