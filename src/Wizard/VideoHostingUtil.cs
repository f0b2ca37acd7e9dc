using System;
using UnityEngine;

namespace Wizard
{
	/// <summary>
	/// Recording and publishing of play video: the mode flags kept in PlayerPrefs across a hard
	/// reset, the privacy dialogs shown after one, and the HUD over the screen.
	/// </summary>
	public static class VideoHostingUtil
	{
		public enum Option
		{
			IsRecording,
			AutoStopRecording,
			IsPublishing,
			AutoPausePublishing,
		}

		/// <summary>The screen the HUD is shown over.</summary>
		public enum HUDScene
		{
			Title,
		}

		public static bool IsRecordMode { get; private set; }
		public static bool IsPublishMode { get; private set; }

		private const string KEY_PREFIX = "VideoHosting_";

		public static bool GetOptionFlagFromPlayerPrefs(Option option)
		{
			return PlayerPrefs.GetInt(KEY_PREFIX + option, 0) == 1;
		}

		public static void SetOptionFlagFromPlayerPrefs(Option option, bool isOn)
		{
			PlayerPrefs.SetInt(KEY_PREFIX + option, isOn ? 1 : 0);
			PlayerPrefs.Save();
		}

		/// <summary>True when a reset stopped the recording by itself.</summary>
		public static bool IsAutoStopRecording()
		{
			return GetOptionFlagFromPlayerPrefs(Option.AutoStopRecording);
		}

		/// <summary>True when a reset paused the publishing by itself.</summary>
		public static bool IsAutoPausePublishing()
		{
			return GetOptionFlagFromPlayerPrefs(Option.AutoPausePublishing);
		}

		public static void SetRecordModeEnable(bool isEnable)
		{
			IsRecordMode = isEnable;
		}

		public static void SetPublishModeEnable(bool isEnable)
		{
			IsPublishMode = isEnable;
		}

		/// <summary>Makes the HUD over scene unless UIManager has one.</summary>
		public static void CheckAndCreateHUD(HUDScene scene)
		{
			UIManager uiManager = UIManager.GetInstance();
			if (uiManager.GetVideoHostingHUD() == null) {
				var hud = new GameObject("VideoHostingHUD").AddComponent<VideoHostingHUD>();
				hud.transform.SetParent(uiManager.UIManagerRoot.transform, false);
				uiManager.SetVideoHostingHUD(hud);
			}
		}

		public static DialogBase CreateDialogPrivacyAutoStopRecordingTitle(Action onClose)
		{
			return CreatePrivacyDialog("VideoHosting_0001", onClose);
		}

		public static DialogBase CreateDialogPrivacyAutoPausePublishingTitle(Action onClose)
		{
			return CreatePrivacyDialog("VideoHosting_0002", onClose);
		}

		private static DialogBase CreatePrivacyDialog(string textId, Action onClose)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(true);
			dialog.SetText(Data.SystemText.Get(textId));
			dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
			dialog.OnClose = onClose;
			return dialog;
		}
	}
}
