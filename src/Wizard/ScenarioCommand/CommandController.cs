/*
 * Builds every command of a scenario from master data rows and runs them step by step. Each row
 * becomes a command, created by reflection from the id-ordered type table, and tags are indexed
 * once so that jumps are dictionary lookups. ExecuteStep runs commands until it reaches one whose
 * Info.IsNull is set, following NextTag jumps along the way. SwitchSkipMode turns skip mode on,
 * and it turns off after a step that passes a skip-end or final command.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	public class CommandController
	{
		private readonly ICommand[]	_commands;

		/// <summary>
		/// -1 means nothing has run yet. Otherwise it points at the last command executed, or at a
		/// tagged command after a jump, so the next pre-increment resumes just after it.
		/// </summary>
		private int					_executionIndex = -1;
		private CommandExecutionMode	_executionMode;

		/// <summary>
		/// Maps each tag to the index of the command that declares it.
		/// </summary>
		private readonly Dictionary<string, int>	_tagIndices;

		/// <summary>
		/// False before the first step, because the index starts at -1.
		/// </summary>
		public bool	IsEnd		{ get { return _executionIndex >= 0 && _commands[_executionIndex].Info.IsEnd; } }
		public bool	IsSkipMode	{ get { return ( _executionMode == CommandExecutionMode.Skip ); } }

		public CommandController( ScenarioUI view, Scenario system, List<string[]> allCommandDatas )
		{
			_commands = CreateCommands( view, system, this, allCommandDatas );
			// Only the last command gets IsEnd; an empty data list makes this index -1, which
			// throws.
			_commands[_commands.Length - 1].Info.IsEnd = true;

			_tagIndices = CreateTagIndices( _commands );
		}

		private static ICommand[] CreateCommands( ScenarioUI view, Scenario system, CommandController controller, List<string[]> allCommandDatas )
		{
			var commands		= new ICommand[ allCommandDatas.Count ];
			var commandTypeTable = CreateCommandTypeTable();
			for( var i = 0; i < allCommandDatas.Count; i++ )
			{
				var commandDatas	= allCommandDatas[i];
				commands[i]			= ( commandDatas == null ) ? ( ICommand )( new NullCommand() ) :
										CreateCommand( view, system, controller, commandTypeTable, commandDatas );
			}
			return commands;
		}

		private static ICommand CreateCommand( ScenarioUI view, Scenario system, CommandController controller, Type[] commandTypeTable, string[] commandDatas )
		{
			var parseIndex	= 0;
			// Row layout: element 0 is the type-table id, followed by pairs of argument index and
			// value. For example, ["35","0","t01","1","tagA"] builds a ChoicesCommand with args
			// {0:"t01",1:"tagA"}.
			var id			= int.Parse( commandDatas[parseIndex++] );
			var argDatas	= new Dictionary<int, string>();
			while( parseIndex < commandDatas.Length )
			{
				// Both reads advance parseIndex. A trailing index with no value reads past the
				// array and throws, and a repeated argument index makes Add throw.
				argDatas.Add( int.Parse( commandDatas[parseIndex++] ), commandDatas[parseIndex++] );
			}
			var param		= new CommandCtorParam( view, system, controller, argDatas );
			// Reserved ids hold null in the table, so CreateInstance throws for them.
			return ( ICommand )Activator.CreateInstance( commandTypeTable[id], new object[] { param } );
		}

		public void ExecuteStep()
		{
			if( IsEnd ) return;

			var commands = new List<ICommand>();
			while(true)
			{
				// Because of the pre-increment, after a jump to tag index 5 the next command run
				// is index 6. The loop relies on reaching an IsNull command before the array ends.
				var command	= _commands[++_executionIndex];
				var info	= command.Info;
				commands.Add( command );
				// The IsNull command is recorded but not executed; its only job is to close the
				// step.
				if( info.IsNull ) break;

				command.Execute( _executionMode );

				if( info.NextTag != null ) JumpToTag( info.NextTag );
			}

			// Runs after the whole step, so every command in the step executed under the same
			// mode.
			UpdateExecutionMode( commands );
		}

		private void UpdateExecutionMode( List<ICommand> stepCommands )
		{
			if( _executionMode != CommandExecutionMode.Skip ) return;

			// skip途中で発見したSkip終了Commandで通常モードに戻す
			foreach( var command in stepCommands )
			{
				var info = command.Info;
				// Any skip-end type, or the final command, ends skipping; the IsNull command that
				// closed the step is checked as well.
				if( ( info.SkipEndType != ScenarioSkipEndType.None ) || info.IsEnd )
				{
					_executionMode = CommandExecutionMode.Normal;
					break;
				}
			}
		}

		public void	SwitchSkipMode()
		{
			if( IsEnd == false ) _executionMode = CommandExecutionMode.Skip;
		}

		public ScenarioSkipEndType GetSkipEndType()
		{
			// Looks ahead without executing anything, crossing step boundaries and following
			// NextTag jumps. Returns the first skip-end type it meets, or Last when it reaches the
			// final command.
			if( IsEnd ) return ScenarioSkipEndType.Last;

			var index = _executionIndex;
			while(true)
			{
				var info = _commands[++index].Info;
				if( info.SkipEndType != ScenarioSkipEndType.None ) return info.SkipEndType;

				if( info.IsEnd ) return ScenarioSkipEndType.Last;
				if( info.NextTag != null ) index = _tagIndices[info.NextTag];
			}
		}

		private static Dictionary<string, int> CreateTagIndices( ICommand[] commands )
		{
			var tagIndices = new Dictionary<string, int>();
			for( var i = 0; i < commands.Length; i++ )
			{
				var tag = commands[i].Info.Tag;
				// A tag declared twice makes Add throw.
				if( tag != null ) tagIndices.Add( tag, i );
			}
			return tagIndices;
		}

		public void JumpToTag( string tag )
		{
			// An unknown tag throws KeyNotFoundException. ChoicesCommand also calls this from its
			// choice callback, between steps.
			_executionIndex = _tagIndices[tag];	// 指定タグへジャンプ
		}

		private static Type[] CreateCommandTypeTable()
		{
			// note: コマンドは手動登録とし、masterデータのidと同じ順で並べること
			var table = new Type[]
			{
				typeof( BgmVolumeCommand ),				//	0	BGMボリューム制御
				typeof( BgmPlayCommand ),				//	1	BGM再生
				typeof( BgmStopCommand ),				//	2	BGM停止
				typeof( BgmCrossFadeCommand ),			//	3	BGM再生（クロスフエード）
				typeof( EnvSoundVolumeCommand ),		//	4	環境音ボリューム制御
				typeof( EnvSoundPlayCommand ),			//	5	環境音再生
				typeof( EnvSoundStopCommand ),			//	6	環境音停止
				typeof( VoiceCommand ),					//	7	ボイス再生
				typeof( SePlayCommand ),				//	8	SE再生
				typeof( SeStopCommand ),				//	9	SE停止
				typeof( BgCommand ),					//	10	背景制御
				typeof( CharaCommand ),					//	11	キャラ制御
				typeof( EffectCommand ),				//	12	エフェクト制御
				null,									//	13	id予約済み 未実装 // ヒット演出実行
				null,									//	14	id予約済み 未実装 // ヒットエフェクト実行
				typeof( MessageCommand ),				//	15	メッセージ表示
				typeof( TransitionConditionCommand ),	//	16	条件遷移
				typeof( FadeInBlackCommand ),			//	17	シナリオ画面フェードイン_BLACK
				typeof( FadeOutBlackCommand ),			//	18	シナリオ画面フェードアウト_BLACK
				typeof( FadeInWhiteCommand ),			//	19	シナリオ画面フェードイン_WHITE
				typeof( FadeOutWhiteCommand ),			//	20	シナリオ画面フェードアウト_WHITE
				null,									//	21	予約済み
				typeof( AnimationCommand ),				//	22	アニメーション起動
				null,									//	23	予約済み
				typeof( MovieVolumeCommand ),			//	24	動画音声ボリューム指定
				typeof( MoviePlayCommand ),				//	25	動画再生
				null,									//	26	予約済み　ビデオパーツ制御
				typeof( BgShakeCommand ),				//	27	背景シェイク
				typeof(_3dCameraCommand ),				//	28	カメラ制御
				typeof(_3dObjectCommand ),				//	29	オブジェクト制御
				typeof( TextboxDisplayCommand ),		//	30	テキストボックス表示制御
				typeof( UiChangeCommand ),				//	31	UI表示切替
				typeof( ForcedEndCommand ),				//	32	シナリオ強制終了コマンド
				typeof( TagRegisterCommand ),			//	33 タグ登録コマンド
				typeof( TagJumpCommand ),				//	34 タグジャンプコマンド
				typeof( ChoicesCommand ),				//	35 選択式タグジャンプコマンド
				typeof( NarrationCommand ),				//	36 地の文表示コマンド
				typeof( SkipEndCommand ),				//	37 スキップ終了タグ
				typeof( ItemCommand ),					//	38 所持品コマンド
				typeof( ItemEffectCommand ),			//	39 所持品エフェクトコマンド
			};
			return table;
		}
	}
}
