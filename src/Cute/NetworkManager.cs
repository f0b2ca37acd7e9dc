using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace Cute
{
	/// <summary>
	/// Sends NetworkTasks to the application server and calls back with the outcome: success,
	/// failure of the connection, or the server's error code.
	/// </summary>
	public class NetworkManager : MonoBehaviour
	{
		public Certification _certification = new Certification();

		public NetworkUI NetworkUI = new NetworkUI();

		private int m_Connecting;

		/// <summary>True while a request is on its way.</summary>
		public bool isConnect { get { return m_Connecting > 0; } }

		/// <summary>This manager shows no retry or error dialog, so no time-out or error is ever left pending.</summary>
		public bool isTimeOut { get { return false; } }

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

			UnityWebRequest www = new UnityWebRequest(task.Url, "POST");
			www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(task.GetRequestBody()));
			www.downloadHandler = new DownloadHandlerBuffer();
			www.SetRequestHeader("Content-Type", "application/json");
			if (Certification.SessionId != null) {
				www.SetRequestHeader("SID", Certification.SessionId);
			}
			m_Connecting++;
			yield return www.SendWebRequest();
			m_Connecting--;

			if (www.isNetworkError || www.isHttpError) {
				Debug.LogWarning("Connect failed: " + task.Url + " " + www.error);
				onFailed.Call(NetworkTask.ResultCode.TimeOut);
				yield break;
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
	}
}
