/*
 * Builds the dialog that shows an unlock condition in two forms: a plain one with only an OK
 * button, and an event-story one whose blue button changes the view to the quest selection page.
 */
using UnityEngine;

namespace Wizard.Story.ChapterSelection
{
	/// <summary>
	/// 開放条件ダイアログ。
	/// </summary>
	public class UnlockConditionDialog
	{
		public static DialogBase Open( string conditionText )
		{
			var systemText = Data.SystemText;

			DialogBase dialog = UIManager.GetInstance().CreateDialogClose( false );
			dialog.SetTitleLabel( systemText.Get( "Story_UnlockConditionDialog_Title" ) );
			// The caller's condition text is formatted into the same text key in both methods.
			dialog.SetText( systemText.Get( "Story_UnlockConditionDialog_Text", conditionText ), false );
			dialog.SetButtonLayout( DialogBase.ButtonLayout.OkBtn );

			return dialog;
		}

		public static DialogBase OpenForEventStory( string conditionText )
		{
			var systemText = Data.SystemText;

			DialogBase dialog = UIManager.GetInstance().CreateDialogClose( false );
			dialog.SetTitleLabel( systemText.Get( "Story_UnlockConditionDialog_Title" ) );
			dialog.SetText( systemText.Get( "Story_UnlockConditionDialog_Text", conditionText ), false );
			dialog.SetButtonLayout( DialogBase.ButtonLayout.BlueBtn_CancelBtn );
			dialog.SetButtonText(
				systemText.Get( "Story_UnlockConditionDialog_QuestButton" ),
				null,
				null,
				null );

			// 一つ目のボタンがクエストに飛ぶボタンになる。
			dialog.SetButtonDelegate(
				() => {
					UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.QuestSelectionPage );
				},
				null,
				null,
				null,
				null );
			// Button 1 plays the decide-transition sound, the same button that changes the view
			// scene.
			dialog.ClickSe_Btn1 = Se.TYPE.SYS_BTN_DECIDE_TRANS;

			return dialog;
		}
	}
}
