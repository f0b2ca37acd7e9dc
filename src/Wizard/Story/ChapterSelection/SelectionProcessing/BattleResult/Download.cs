/*
 * Downloads the pending voice data when download info is present. A loading indicator is shown
 * until the download coroutine reports completion; then the info is cleared and the chain moves
 * on.
 */
using Cute;
using UnityEngine;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.BattleResult
{
    /// <summary>
    /// キャラボとテロップの音声をダウンロード開始
    /// </summary>
    public class Download : ProcessingBase
    {
        public override void Execute(Parameter param)
        {
            // ダウンロード情報が無い場合はダウンロードしない
            ScenarioTemporaryVoice.DownloadInfo info = param.TemporaryVoiceDownloadInfo;
            if (info == null)
            {
                ExecuteNextProcessing(param);
                return;
            }

            // ダウンロード中はロード演出をしておく
            UIManager.GetInstance().createInSceneCenterLoading(false, false, true);
            // ダウンロード
            param.CoroutineObject.StartCoroutine(ScenarioTemporaryVoice.DownloadCoroutine(info, () =>
            {
                // 次の処理
                UIManager.GetInstance().closeInSceneCenterLoading(true);
                // Cleared so that later steps see nothing left to download.
                param.TemporaryVoiceDownloadInfo = null;
                ExecuteNextProcessing(param);
            }));
        }
    }
}
