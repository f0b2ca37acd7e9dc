/*
 * When voice playback is on, fetches temporary voice download info for this section, class,
 * chapter and sub-chapter. The info is kept only if a download is needed, then the chain
 * continues. Otherwise the info stays null and the chain continues at once.
 */
using Cute;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  public class DownloadInfoGetter : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      param.TemporaryVoiceDownloadInfo = null;
      bool? isPlayVoice = param.IsPlayVoice;
      if (isPlayVoice.HasValue && isPlayVoice.Value)
      {
        ScenarioTemporaryVoice.ScenarioInfo scenarioInfo = new ScenarioTemporaryVoice.ScenarioInfo(param.SectionId, param.ChapterClassId, param.ChapterId, param.SubChapterId, param.ChapterData.ExistsSecondHalfStory);
        param.CoroutineObject.StartCoroutine(ScenarioTemporaryVoice.GetDownloadInfoCoroutine(scenarioInfo, downloadInfo =>
        {
          param.TemporaryVoiceDownloadInfo = downloadInfo.NeedsDownload ? downloadInfo : null;
          this.ExecuteNextProcessing(param);
        }));
      }
      else
        this.ExecuteNextProcessing(param);
    }
  }
}
