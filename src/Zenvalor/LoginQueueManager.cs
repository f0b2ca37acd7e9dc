using System;
using System.Collections;
using LitJson;
using UnityEngine;
using Wizard;

namespace Zenvalor
{
	/// <summary>
	/// The login queue the server may put the player in before the game starts. CheckLoginQueueProc
	/// asks the server every few seconds; each reply is a wait (position and estimated wait), an
	/// enter (a slot is free) or an error, and goes to the handler the open queue screen set.
	/// </summary>
	public class LoginQueueManager
	{
		/// <summary>ret of a reply: the player may enter.</summary>
		public const int RET_ENTER = 0;
		/// <summary>ret of a reply: the player waits at pos, about wait_time seconds.</summary>
		public const int RET_WAIT = 1;

		/// <summary>Seconds between two queue checks.</summary>
		public const float CHECK_INTERVAL = 5.0f;

		public const string WAITING_POPUP_PATH = "UI/layoutParts/Dialog/NtLoginQueue";
		public const string CANCEL_POPUP_PATH = "UI/layoutParts/Dialog/NtLoginQueueCancel";
		public const string ENTER_POPUP_PATH = "UI/layoutParts/Dialog/NtLoginQueueEnter";

		public Action OnReceiveWait;
		public Action OnReceiveEnter;
		public Action OnReceiveError;

		public int m_Pos;
		public int m_WaitTime;

		private string m_SegId = "";
		private string m_Token = "";

		public bool IsFinished { get; private set; }
		public bool IsCanceled { get; private set; }

		/// <summary>Counts the runs; the check loop of an earlier run stops for good.</summary>
		private int m_Run;

		/// <summary>Fresh flags for a new run; the first wait event opens the waiting screen.</summary>
		public void Init()
		{
			m_Run++;
			IsFinished = false;
			IsCanceled = false;
			m_Pos = 0;
			m_WaitTime = 0;
			m_SegId = "";
			m_Token = "";
			OnReceiveWait = OpenWaitingPopup;
			OnReceiveEnter = EnterServer;
			OnReceiveError = null;
		}

		/// <summary>Checks the queue until the player enters or leaves it.</summary>
		public IEnumerator CheckLoginQueueProc()
		{
			int run = m_Run;
			while (!IsFinished && !IsCanceled && run == m_Run) {
				var task = new LoginQueueTask();
				task.SetParameter(m_SegId, m_Token);
				yield return Cute.Toolbox.NetworkManager.Connect(task, result => OnReceive(task.Reply), result => OnReceiveError.Call(), code => OnReceiveError.Call(), true, false, true, false);
				if (IsFinished || IsCanceled || run != m_Run) {
					yield break;
				}
				yield return new WaitForSeconds(CHECK_INTERVAL);
			}
		}

		private void OnReceive(LoginQueue reply)
		{
			if (IsFinished || IsCanceled) {
				return;
			}
			m_SegId = reply.seg_id ?? "";
			m_Token = reply.token ?? "";
			if (reply.ret == RET_ENTER) {
				OnReceiveEnter.Call();
			}
			else if (reply.ret == RET_WAIT) {
				m_Pos = reply.pos;
				m_WaitTime = reply.wait_time;
				OnReceiveWait.Call();
			}
			else {
				OnReceiveError.Call();
			}
		}

		/// <summary>Leaves the queue into the game.</summary>
		public void EnterServer()
		{
			OnReceiveWait = OnReceiveEnter = OnReceiveError = null;
			IsFinished = true;
		}

		/// <summary>Leaves the queue; the title step ends canceled.</summary>
		public void CancelQueue()
		{
			OnReceiveWait = OnReceiveEnter = OnReceiveError = null;
			IsCanceled = true;
		}

		public void OpenWaitingPopup()
		{
			OpenPopup(WAITING_POPUP_PATH);
		}

		public void OpenCancelPopup()
		{
			OpenPopup(CANCEL_POPUP_PATH);
		}

		public void OpenEnterPopup()
		{
			OpenPopup(ENTER_POPUP_PATH);
		}

		/// <summary>Shows a page; the next queue event opens the matching screen again.</summary>
		public void OpenWebviewPopup(string url, string title)
		{
			OnReceiveWait = OpenWaitingPopup;
			OnReceiveEnter = OpenEnterPopup;
			OnReceiveError = null;
			UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(url, title, null, null);
		}

		/// <summary>A dialog without buttons that holds the screen's prefab; the screen closes it.</summary>
		private void OpenPopup(string path)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(true);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.NONE);
			dialog.SetObj(UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path)));
		}
	}
}
