/*
 * Opens the summary dialog for a chapter and places the summary contents prefab inside it. Chapter
 * 1 of a tutorial-category section gets a single start button plus cancel. Every other chapter
 * gets two action buttons that call back with false from button 1 or true from button 3. The
 * contents use the battle-skip summary type only when the section is not leader-select, the
 * chapter has a battle, and at least one deck class is allowed.
 */
using Cute;
using static Cute.Toolbox;
using UnityEngine;

namespace Wizard.Story.ChapterSelection
{
	//
	// サマリーダイアログ。
	//
	public class SummaryDialog
	{
		/// <summary>
		/// サマリーのコンテンツを内包したダイアログを開く。
		/// </summary>
		/// <param name="contentsPrefab">コンテンツプレハブ</param>
		/// <param name="scenarioSummary">サマリー情報</param>
		/// <param name="sectionData">セクション情報</param>
		/// <param name="chapterData">チャプター情報</param>
		/// <param name="subChapterId">サブチャプター番号。</param>
		/// <param name="nextButtonClickCallback">次へボタンが押されたときに呼ばれるコールバック</param>
		/// <returns></returns>
		public static DialogBase Open( StorySummaryDialog contentsPrefab, ScenarioSummary scenarioSummary, StorySectionData sectionData, StoryChapterData chapterData, int? subChapterId, System.Action<bool> nextButtonClickCallback )
		{
			var dialog = UIManager.GetInstance().CreateDialogClose( false );
			dialog.SetSize( DialogBase.Size.M );
			dialog.SetTitleLabel( Data.SystemText.Get( "Story_0028" ) );

			var currentChapterId = chapterData.ChapterId;

			// The check is on chapter id 1 within a tutorial-category section; chapter 1 of any
			// other section takes the else branch.
			if( sectionData.IsTutorialCategory && currentChapterId == 1 )
			{
				// ゲーム説明が入っているチャプター１（＝アルタ編のみ）は選択ボタンを「ゲームをはじめる」にする。
				dialog.onPushButton1 = () => {
					// This layout has only one action, so here the callback is called only with
					// false.
					nextButtonClickCallback.Call( false );
				};
				dialog.SetButtonLayout( DialogBase.ButtonLayout.BlueBtn_CancelBtn );
				dialog.SetButtonText(
					Data.SystemText.Get( "Dia_ChapterSelect_001_Button" ),
					null,
					null,
					null );
				dialog.ClickSe_Btn1 = Se.TYPE.NONE;
			}
			else
			{
				dialog.SetButtonDelegate(
					() => {
						nextButtonClickCallback.Call( false );
					},
					null,
					() => {
						nextButtonClickCallback.Call( true );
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
			}

			// 以下の条件の場合はデッキを選択する UI を表示する。
			// - セクションが選択リンクではない
			// - チャプターにバトルが存在する
			// - デッキを使用できるクラスリストの要素数が 0 より大きい

			var isVisibleDecks =
				!sectionData.IsLeaderSelect
				&& chapterData.ExistsBattle
				&& chapterData.AvailableDeckClassList.Count > 0;

			// For example, a chapter with a battle and two allowed classes in a non-leader-select
			// section gives UseBattleSkip, while the same chapter in a leader-select section gives
			// Normal.
			var summaryType = isVisibleDecks ? StorySummaryDialog.SummaryType.UseBattleSkip : StorySummaryDialog.SummaryType.Normal;

			var contents = NGUITools.AddChild( dialog.gameObject, contentsPrefab.gameObject ).GetComponent<StorySummaryDialog>();
			// The entry is looked up by chapter id and the optional sub-chapter id, and only its
			// PastSummary is passed on.
			contents.SetSummary(
				scenarioSummary.GetData( currentChapterId, subChapterId ).PastSummary,
				chapterData.IsEnableBattleSkip,
				chapterData.ExistsStoryMovie,
				chapterData,
				summaryType );
			return dialog;
		}
	}
}
