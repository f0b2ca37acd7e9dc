/*
 * Adds one selectable choice each time it executes: the choice's ruby-converted text goes to the
 * view's choices manager, and the scenario then waits for a pick. The constructor marks the
 * command as a skip end, so skip mode stops here. Picking the choice jumps the controller to its
 * tag, resumes execution and sets the scenario result.
 */
namespace Wizard.ScenarioCommand
{
	public class ChoicesCommand : CommandBase
	{
		public ChoicesCommandArgs	Args { get; }

		public ChoicesCommand( CommandCtorParam param ) : base( param, typeof( ChoicesCommandArgs ) )
		{
			Args = ( ChoicesCommandArgs)this.BaseArgs;

			Info.SkipEndType = ScenarioSkipEndType.Choices;
			Info.TextId		 = Args.TextId;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			AddChoiceData( Args.TextId, Args.Tag, Args.Result );
		}

		private void AddChoiceData( string textId, string tag, ScenarioResultType? result )
		{
			// The jump, the resume and the result are held in the closure and run only when the
			// player picks this choice, not when the command executes.
			var choiceData = new ScenarioChoiceData( textId, GetText( textId ), () => OnChoose( tag, result ) );
			ScenarioView.ChoicesManager.AddChoiceData( choiceData );
			ScenarioSystem.SetState( Scenario.STATE.TRANSWAIT_CHOICES_CHOSEN );
		}

		private string GetText( string textId )
		{
			string rawText;
			ScenarioSystem.IndividualTextList.TryGetValue( textId, out rawText );
			return RubyText.ReplaceDotTagToRubyTag( rawText );
		}

		private void OnChoose( string tag, ScenarioResultType? result )
		{
			// タグへのジャンプ
			CommandController.JumpToTag( tag );
			// シナリオ再開
			ScenarioSystem.SetState( Scenario.STATE.EXEC );
			// シーン遷移
			ScenarioSystem.Result = ( result != null ) ? ( ( ScenarioResultType )result ) : ScenarioResultType.AplitalkScene01; // 回答結果指定なしのときはアプリトークへ
		}
	}
}
