/*
 * Opens a download confirmation dialog: the size text is formatted into Story_0065, and button 1
 * runs the caller's callback with no click sound. The layout's cancel button has no delegate set
 * here.
 */
using Cute;
using static Cute.Toolbox;
using UnityEngine;

namespace Wizard.Story.ChapterSelection
{
	//
	// ダウンロード確認ダイアログ。
	//
	public class DownloadConfirmDialog
	{
		public static DialogBase Open( string downloadSizeText, System.Action nextButtonClickCallback )
		{
			var systemText = Data.SystemText;

			var dialog = UIManager.GetInstance().CreateDialogClose( false );
			dialog.SetTitleLabel( systemText.Get( "Story_0069" ) );
			dialog.SetText( systemText.Get( "Story_0065", downloadSizeText ), false );
			dialog.SetScrollViewActive( false );
			dialog.onPushButton1 = () => {
				nextButtonClickCallback.Call();
			};
			dialog.SetButtonLayout( DialogBase.ButtonLayout.BlueBtn_CancelBtn );
			dialog.SetButtonText( systemText.Get( "Story_0068" ), null, null, null );
			dialog.ClickSe_Btn1 = Se.TYPE.NONE;

			return dialog;
		}
	}
}
