using UnityEngine;

namespace Cute
{
	/// <summary>
	/// A task sent to the application server at the path that ApiType lists for its type, and the
	/// shared failure handlers of the screen tasks: a lost connection returns to the title (the
	/// retry is NetworkManager.Connect's); a server error code shows its message once, through the
	/// shared check of NetworkManager.Connect, and the screens' handler returns to the title.
	/// </summary>
	public abstract class BaseTask : NetworkTask
	{
		protected ApiType.Type type;

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[type]; }
		}

		public static void OnRequestFailed(NetworkTask.ResultCode code)
		{
			Debug.LogWarning("Request failed: " + code);
			if (UIManager.GetInstance() == null) {
				return;
			}
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(true);
			dialog.SetTitleLabel(Wizard.Data.SystemText.Get("System_0003"));
			dialog.SetText(Wizard.Data.SystemText.Get("Battle_0300"), false);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.BackToTitleBtn);
			dialog.SetButtonDelegate(SoftwareResetBase.SoftwareReset);
		}

		/// <summary>The shared check's dialog still open, which the screens' error handler takes over.</summary>
		private static DialogBase s_ErrorDialog;

		/// <summary>
		/// The screens' error handler: the shared check's message (shown here when the check was
		/// skipped) leads back to the title, as on a lost connection.
		/// </summary>
		public static void OnFailedErrorCode(int code)
		{
			DialogBase dialog = s_ErrorDialog != null ? s_ErrorDialog : ShowErrorCode(code);
			s_ErrorDialog = null;
			if (dialog == null) {
				return;
			}
			dialog.SetButtonLayout(DialogBase.ButtonLayout.BackToTitleBtn);
			dialog.SetButtonDelegate(SoftwareResetBase.SoftwareReset);
		}

		/// <summary>The shared check's dialog: the message and title the code looks up.</summary>
		public static DialogBase ShowErrorCode(int code)
		{
			string msg;
			string title;
			TaskManager.GetErrorMsgFromCode(code, out msg, out title);
			Debug.LogWarning("Server error " + code + ": " + msg);
			if (UIManager.GetInstance() == null) {
				return null;
			}
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(true);
			dialog.SetTitleLabel(title);
			dialog.SetText(msg, false);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
			s_ErrorDialog = dialog;
			return dialog;
		}
	}
}
