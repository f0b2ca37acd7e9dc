/*
 * Builds three variants of a deck confirmation dialog through UIManager and returns it for the
 * caller to use. Each variant loads the same deck display prefab from Resources, attaches it under
 * the dialog, fills it with the deck, and wires button 2 to open that deck's card list. The plain
 * variant shows the deck name inside the display and has one next button. The download variants
 * put the deck name and the download size into the dialog text instead. The battle-result variant
 * adds a third button, so its callback receives false from button 1 or true from button 3.
 */
using Cute;
using static Cute.Toolbox;
using UnityEngine;

namespace Wizard.Story.ChapterSelection
{
	//
	// デッキ選択完了時に現れるダイアログ。
	//
	public class DeckSelectionConfirmDialog
	{
		/// <summary>
		/// デッキ確認ダイアログを表示する。
		/// </summary>
		/// <param name="deckData">デッキ情報</param>
		/// <param name="nextButtonClickCallback">次へボタンが押されたときに呼ばれるコールバック</param>
		/// <returns></returns>
		public static DialogBase OpenDeckConfirmDialog(
			DeckData deckData,
			System.Action nextButtonClickCallback )
		{
			var systemText = Data.SystemText;

			DialogBase dialog = UIManager.GetInstance().CreateDialogClose( false );
			dialog.SetSize( DialogBase.Size.S );
			dialog.SetTitleLabel( systemText.Get( "Dia_DeckSelect_001_Title" ) );

			var deckDisplay = Cute.Toolbox.ResourcesManager.LoadObject<GameObject>( ResourcesLoadPathDefine.DECK_SELECTIION_CONFIRM_DIALOG );
			// NGUITools.AddChild instantiates the loaded prefab as a child of the dialog, so the
			// contents are destroyed together with the dialog's GameObject; GetComponent returns
			// null if the prefab has no DeckDecisionUI.
			var dialogContents = NGUITools.AddChild( dialog.gameObject, deckDisplay ).GetComponent<DeckDecisionUI>();
			dialogContents.SetDeckData( deckData );
			dialogContents.DeckName = deckData.GetDeckName();

			// Delegates are given in button order: the first forwards to the caller's callback,
			// the second opens the deck's card list, and the remaining slots are null.
			dialog.SetButtonDelegate(
				() => {
					nextButtonClickCallback.Call();
				},
				() => {
					dialogContents.OnClickCreateCardList();
				},
				null,
				null,
				null );
			dialog.SetButtonLayout( DialogBase.ButtonLayout.BlueBtn_GrayBtn );
			dialog.SetButtonText(
				systemText.Get( "Common_0004" ),
				systemText.Get( "Card_0083" ),
				null,
				null );

			// This flag is set on button 2, the card-list button; button 1 is given no click sound
			// (Se.TYPE.NONE), while button 2 plays the decide sound.
			dialog.isNotCloseWindowButton2 = true;
			dialog.ClickSe_Btn1 = Se.TYPE.NONE;
			dialog.ClickSe_Btn2 = Se.TYPE.SYS_BTN_DECIDE;

			return dialog;
		}

		/// <summary>
		/// デッキ確認ダイアログを表示する。（ダウンロード表示あり）
		/// </summary>
		/// <param name="deckData">デッキ情報</param>
		/// <param name="downloadSizeText">ダウンロードサイズテキスト</param>
		/// <param name="nextButtonClickCallback">次へボタンが押されたときに呼ばれるコールバック</param>
		/// <returns></returns>
		public static DialogBase OpenDeckAndDownloadConfirmDialog(
			DeckData deckData,
			string downloadSizeText,
			System.Action nextButtonClickCallback )
		{
			var systemText = Data.SystemText;

			DialogBase dialog = UIManager.GetInstance().CreateDialogClose( false );
			dialog.SetSize( DialogBase.Size.M );
			dialog.SetTitleLabel( systemText.Get( "Story_0069" ) );
			// The text has two parts separated by a blank line: the deck name formatted into
			// Card_0006 and the download size formatted into Story_0065. Unlike the plain variant,
			// DeckName is not set on the display, and its own text is set to empty.
			dialog.SetText( systemText.Get( "Card_0006", deckData.GetDeckName() ) + "\n\n" + systemText.Get( "Story_0065", downloadSizeText ), false );
			dialog.SetScrollViewActive( false );

			var deckDisplay = Cute.Toolbox.ResourcesManager.LoadObject<GameObject>( ResourcesLoadPathDefine.DECK_SELECTIION_CONFIRM_DIALOG );
			var dialogContents = NGUITools.AddChild( dialog.gameObject, deckDisplay ).GetComponent<DeckDecisionUI>();
			dialogContents.SetDeckData( deckData );
			dialogContents.SetText( string.Empty );

			dialog.SetButtonDelegate(
				() => {
					nextButtonClickCallback.Call();
				},
				() => {
					dialogContents.OnClickCreateCardList();
				},
				null,
				null,
				null );
			dialog.SetButtonLayout( DialogBase.ButtonLayout.BlueBtn_GrayBtn );
			dialog.SetButtonText(
				systemText.Get( "Story_0068" ),
				systemText.Get( "Card_0083" ),
				null,
				null );

			dialog.isNotCloseWindowButton2 = true;
			dialog.ClickSe_Btn1 = Se.TYPE.NONE;
			dialog.ClickSe_Btn2 = Se.TYPE.SYS_BTN_DECIDE;

			return dialog;
		}

		/// <summary>
		/// バトルリザルトでストーリーをスキップしてダウンロードするのに利用するデッキ確認ダイアログを表示する。
		/// </summary>
		/// <param name="deckData">デッキ情報</param>
		/// <param name="downloadSizeText">ダウンロードサイズテキスト</param>
		/// <param name="nextButtonClickCallback">次へボタンが押されたときに呼ばれるコールバック</param>
		/// <returns></returns>
		public static DialogBase OpenDeckAndDownloadConfirmDialogForBattleResult(
			DeckData deckData,
			string downloadSizeText,
			System.Action<bool> nextButtonClickCallback )
		{
			var systemText = Data.SystemText;

			var dialog = UIManager.GetInstance().CreateDialogClose( false );
			dialog.SetSize( DialogBase.Size.M );
			dialog.SetTitleLabel( systemText.Get( "Story_0069" ) );
			dialog.SetText(
				systemText.Get( "Card_0006", deckData.GetDeckName() ) + "\n\n" +
				systemText.Get( "Story_0070", downloadSizeText ),
				false );
			dialog.SetScrollViewActive( false );

			var deckDisplay = Cute.Toolbox.ResourcesManager.LoadObject<GameObject>( ResourcesLoadPathDefine.DECK_SELECTIION_CONFIRM_DIALOG );
			var dialogContents = NGUITools.AddChild( dialog.gameObject, deckDisplay ).GetComponent<DeckDecisionUI>();
			dialogContents.SetDeckData( deckData );
			dialogContents.SetText( string.Empty );

			// Button 1 reports false and button 3 reports true to the same callback, so the caller
			// tells the two choices apart only by that bool; button 2 still opens the card list.
			dialog.SetButtonDelegate(
				() => {
					nextButtonClickCallback.Call( false );
				},
				() => {
					dialogContents.OnClickCreateCardList();
				},
				() => {
					nextButtonClickCallback.Call( true );
				},
				null,
				null );
			// The three-button layout matches the three delegates above, and button 3 also gets no
			// click sound.
			dialog.SetButtonLayout( DialogBase.ButtonLayout.GrayBtn_GrayBtn_BlueBtn );
			dialog.SetButtonText(
				systemText.Get( "Story_0066" ),
				systemText.Get( "Card_0083" ),
				systemText.Get( "Story_0067" ),
				null );

			dialog.isNotCloseWindowButton2 = true;
			dialog.ClickSe_Btn1 = Se.TYPE.NONE;
			dialog.ClickSe_Btn2 = Se.TYPE.SYS_BTN_DECIDE;
			dialog.ClickSe_Btn3 = Se.TYPE.NONE;

			return dialog;
		}
	}
}
