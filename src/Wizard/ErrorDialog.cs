namespace Wizard
{
	/// <summary>Dialogs for errors, named by an error key or a server result code.</summary>
	public static class ErrorDialog
	{
		public static class Dialog
		{
			/// <summary>Opens an error dialog with one OK button; the caller sets its texts.</summary>
			public static DialogBase Create(string errorKey)
			{
				DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
				dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
				return dialog;
			}

			/// <summary>An error dialog for a server result code, with the code's text, "Error_" + code in the texts.</summary>
			public static DialogBase Create(int errorCode)
			{
				DialogBase dialog = Create(errorCode.ToString());
				dialog.SetTitleLabel(Data.SystemText.Get("Error_0001"));
				dialog.SetText(Data.SystemText.Get("Error_" + errorCode), false);
				return dialog;
			}
		}
	}
}
