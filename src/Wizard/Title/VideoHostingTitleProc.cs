/*
 * Handles a title start after recording or publishing was active or auto-stopped: it shows a
 * privacy dialog, clears the saved flags, turns the mode back on and creates the title HUD.
 * Recording is checked first, and when it matches, publishing is not checked in that run. In
 * either branch IsFinished is set only when the dialog calls _OnClose; with neither condition met,
 * Start finishes immediately.
 */
namespace Wizard.Title
{
    /// <summary>
    /// ハードリセットが掛かっていた場合の処理を行う。
    /// </summary>
    public class VideoHostingTitleProc : ITitleProc
    {
        public bool IsFinished { get; private set; }
        public bool IsCanceled { get { return false; } }

        public void Start()
        {
            #region RecordModeConfigを変更し、保存したかどうか
            if (VideoHostingUtil.IsAutoStopRecording() || VideoHostingUtil.GetOptionFlagFromPlayerPrefs(VideoHostingUtil.Option.IsRecording))
            {
                // 配信Podではライブ画面でハードリセットがかかるとタイトルに戻ってくることになるのでHUDは常に表示でOK
                VideoHostingUtil.CreateDialogPrivacyAutoStopRecordingTitle(_OnClose);
                // Both recording flags are cleared right after the dialog is created, so the same
                // condition does not trigger this branch on the next start.
                VideoHostingUtil.SetOptionFlagFromPlayerPrefs(VideoHostingUtil.Option.AutoStopRecording, false);
                VideoHostingUtil.SetOptionFlagFromPlayerPrefs(VideoHostingUtil.Option.IsRecording, false);
                VideoHostingUtil.SetRecordModeEnable(true);
                VideoHostingUtil.CheckAndCreateHUD( VideoHostingUtil.HUDScene.Title );
                UIManager.GetInstance().GetVideoHostingHUD().SetReqInitFromSystem(true);
                return;
            }
            #endregion

            #region PublishModeConfigを変更し、保存したかどうか
            // This check is reached only when the recording condition was false.
            if (VideoHostingUtil.IsAutoPausePublishing() || VideoHostingUtil.GetOptionFlagFromPlayerPrefs(VideoHostingUtil.Option.IsPublishing))
            {
                // 配信Podではライブ画面でハードリセットがかかるとタイトルに戻ってくることになるのでHUDは常に表示でOK
                VideoHostingUtil.CreateDialogPrivacyAutoPausePublishingTitle(_OnClose);
                VideoHostingUtil.SetOptionFlagFromPlayerPrefs(VideoHostingUtil.Option.AutoPausePublishing, false);
                VideoHostingUtil.SetOptionFlagFromPlayerPrefs(VideoHostingUtil.Option.IsPublishing, false);
                VideoHostingUtil.SetPublishModeEnable(true);
                VideoHostingUtil.CheckAndCreateHUD( VideoHostingUtil.HUDScene.Title );
                UIManager.GetInstance().GetVideoHostingHUD().SetReqInitFromSystem(true);
                return;
            }
            #endregion

            this.IsFinished = true;
        }

        /// <summary>
        /// This is passed to both dialogs as the close callback and is the only place that finishes
        /// the step after a dialog is shown.
        /// </summary>
        private void _OnClose()
        {
            this.IsFinished = true;
        }
    }
}
