/*
 * Looks up voice download information for the selected chapter when voice playback is on. It keeps
 * the result only if something actually needs downloading, then moves on.
 */
using Cute;
using UnityEngine;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.BattleResult
{
    /// <summary>
    /// キャラボとテロップのダウンロード情報を取得する
    /// </summary>
    public class DownloadInfoGetter : ProcessingBase
    {
        public override void Execute(Parameter param)
        {
            // キャラボ再生設定をしていない
            param.TemporaryVoiceDownloadInfo = null;
            // The info was cleared just above, so with voice off the later steps see none.
            if (!param.IsPlayVoice)
            {
                ExecuteNextProcessing(param);
                return;
            }

            var info = new ScenarioTemporaryVoice.ScenarioInfo(param.SectionId, param.ChapterClassId, param.ChapterId, param.SubChapterId, param.ChapterData.ExistsSecondHalfStory);
            param.CoroutineObject.StartCoroutine(ScenarioTemporaryVoice.GetDownloadInfoCoroutine(info, downloadInfo =>
            {
                // Storing null when nothing is needed lets the confirm and download steps treat
                // both cases alike.
                param.TemporaryVoiceDownloadInfo = downloadInfo.NeedsDownload ? downloadInfo : null;
                ExecuteNextProcessing(param);
            }));
        }
    }
}
