using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace Cute
{
	/// <summary>
	/// Sends NetworkTasks to the application server and calls back with the outcome: success,
	/// failure of the connection, or the server's error code. A lost connection offers the retry
	/// dialog instead of the failure, unless the caller's xIsAutoRetry parameter says not to.
	/// </summary>
	public class NetworkManager : MonoBehaviour
	{
		public Certification _certification = new Certification();

		public NetworkUI NetworkUI = new NetworkUI();

		private int m_Connecting;

		/// <summary>True while a request is on its way.</summary>
		public bool isConnect { get { return m_Connecting > 0; } }

		private int m_WaitingRetry;

		/// <summary>True while a lost connection's retry dialog waits for the player.</summary>
		public bool isTimeOut { get { return m_WaitingRetry > 0; } }

		public bool isError { get { return false; } }

		void Awake()
		{
			DontDestroyOnLoad(gameObject);
			Toolbox.NetworkManager = this;
		}

		public IEnumerator Connect(NetworkTask task, Action<NetworkTask.ResultCode> onSuccess = null, Action<NetworkTask.ResultCode> onFailed = null, Action<int> onErrorCode = null, bool xIsAutoRetryByNetworkUnreachable = true, bool xIfResendUnconfirmed = false, bool xIsAutoRetryByServerError = true, bool xIfShowGlobalError = true)
		{
			if (task.CallbackOnSuccess == null) {
				task.CallbackOnSuccess = onSuccess;
			}

			UnityWebRequest www;
			while (true) {
				www = new UnityWebRequest(task.Url, "POST");
				www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(task.GetRequestBody()));
				www.downloadHandler = new DownloadHandlerBuffer();
				www.SetRequestHeader("Content-Type", "application/json");
				if (Certification.SessionId != null) {
					www.SetRequestHeader("SID", Certification.SessionId);
				}
				m_Connecting++;
				yield return www.SendWebRequest();
				m_Connecting--;

				if (!www.isNetworkError && !www.isHttpError) {
					break;
				}
				Debug.LogWarning("Connect failed: " + task.Url + " " + www.error);
				if (!(www.isNetworkError ? xIsAutoRetryByNetworkUnreachable : xIsAutoRetryByServerError) || UIManager.GetInstance() == null) {
					onFailed.Call(NetworkTask.ResultCode.TimeOut);
					yield break;
				}
				// The shared retry dialog: the player sends the task again or goes back to the title.
				bool retry = false;
				DialogBase dialog = ShowRetryDialog(() => retry = true);
				m_WaitingRetry++;
				while (!retry && dialog != null) {
					yield return null;
				}
				m_WaitingRetry--;
				if (!retry) {
					yield break;
				}
			}

			if (task.CallbackOnUnityWebRequestDone != null) {
				task.CallbackOnUnityWebRequestDone(www);
				yield break;
			}

			int result;
			try {
				result = task.ParseResponse(www.downloadHandler.text);
			}
			catch (Exception e) {
				Debug.LogWarning("Connect reply unreadable: " + task.Url + " " + e.Message);
				onFailed.Call(NetworkTask.ResultCode.Failed);
				yield break;
			}

			if (result != (int)Manager.Result.OK) {
				// The shared check shows the error unless the task skips all codes or this one; the caller is told either way.
				if (xIfShowGlobalError && !task.IsSkipAllCuteResultCodeCheckErrorPopup && !task.IsSkipCuteCheckResultCode(result)) {
					BaseTask.ShowErrorCode(result);
				}
				onErrorCode.Call(result);
				yield break;
			}
			task.IsResultSuccess = true;
			task.CallbackOnSuccess.Call(NetworkTask.ResultCode.Success);
		}

		/// <summary>The retry dialog of a lost connection: retry, or back to the title.</summary>
		private static DialogBase ShowRetryDialog(Action onRetry)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(true);
			dialog.SetTitleLabel(Wizard.Data.SystemText.Get("System_0003"));
			dialog.SetText(Wizard.Data.SystemText.Get("Battle_0300"), false);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_GrayBtn);
			dialog.SetButtonText(Wizard.Data.SystemText.Get("Battle_0301"), Wizard.Data.SystemText.Get("System_0006"));
			dialog.ClickSe_Btn2 = Se.TYPE.SYS_BTN_CANCEL_TRANS;
			dialog.onPushButton1 = onRetry;
			dialog.onPushButton2 = SoftwareResetBase.SoftwareReset;
			return dialog;
		}
	}
}
