/*
 * Opens the summary dialog variant where the player also picks a character, and reports that pick
 * along with the button choice. The local selectedCharaData is captured by both button lambdas and
 * by the result callback given to the contents. Each button press therefore sends whatever was
 * picked last, or null if nothing has been picked yet.
 */
using Cute;
using static Cute.Toolbox;
using UnityEngine;

namespace Wizard.Story.ChapterSelection
{
	//
	// キャラ特攻選択付きのサマリーダイアログ。
	//
	public class SummaryWithCharaSelectionDialog
	{
		/// <summary>
		/// キャラ特攻選択付きのサマリーのコンテンツを内包したダイアログを開く。
		/// </summary>
		/// <param name="contentsPrefab">コンテンツプレハブ</param>
		/// <param name="scenarioSummary">サマリー情報</param>
		/// <param name="chapterData">チャプター情報</param>
		/// <param name="subChapterId">サブチャプター番号。</param>
		/// <param name="nextButtonClickCallback">次へボタンが押されたときに呼ばれるコールバック</param>
		/// <returns></returns>
		public static DialogBase Open(
			StoryLeaderSelectSummaryDialog contentsPrefab,
			ScenarioSummary scenarioSummary,
			StoryChapterData chapterData,
			int? subChapterId,
			System.Action<bool, ClassCharacterMasterData> nextButtonClickCallback )
		{
			var dialog = UIManager.GetInstance().CreateDialogClose( false );
			dialog.SetSize( DialogBase.Size.XL );
			dialog.SetTitleLabel( Data.SystemText.Get( "Story_0028" ) );

			// Declared before the delegates so that all three closures share the same variable.
			ClassCharacterMasterData selectedCharaData = null;

			dialog.SetButtonDelegate(
				() => {
					nextButtonClickCallback.Call( false, selectedCharaData );
				},
				null,
				() => {
					nextButtonClickCallback.Call( true, selectedCharaData );
				},
				null,
				null );
			dialog.SetButtonLayout( DialogBase.ButtonLayout.GrayBtn_CancelBtn_BlueBtn );
			dialog.SetButtonText(
				Data.SystemText.Get( "Story_0066" ),
				null,
				Data.SystemText.Get( "Story_0067" ),
				null );
			dialog.ClickSe_Btn1 = Se.TYPE.NONE;
			dialog.ClickSe_Btn3 = Se.TYPE.NONE;

			var contents = NGUITools.AddChild( dialog.gameObject, contentsPrefab.gameObject )
				.GetComponent<StoryLeaderSelectSummaryDialog>();

			// The scenario entry is found by chapter id and optional sub-chapter id, in the same
			// way as SummaryDialog.
			var scenarioData = scenarioSummary.GetData( chapterData.ChapterId, subChapterId );

			contents.SetLeaderSelectSummary(
				scenarioData.PastSummary,
				chapterData.IsEnableBattleSkip,
				chapterData.ExistsStoryMovie,
				chapterData,
				( result ) => { selectedCharaData = result; } );
			return dialog;
		}
	}
}
