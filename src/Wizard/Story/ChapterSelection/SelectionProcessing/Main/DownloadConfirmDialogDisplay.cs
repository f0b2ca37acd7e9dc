/*
 * Asks the user to confirm a voice download, showing its size, only when no deck is chosen and a
 * download is needed. The chain continues on confirm, or immediately in every other case.
 */
using Cute;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  public class DownloadConfirmDialogDisplay : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      ScenarioTemporaryVoice.DownloadInfo temporaryVoiceDownloadInfo = param.TemporaryVoiceDownloadInfo;
      if (param.DeckData != null || temporaryVoiceDownloadInfo == null || !temporaryVoiceDownloadInfo.NeedsDownload)
      {
        this.ExecuteNextProcessing(param);
      }
      else
      {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        DownloadConfirmDialog.Open(AssetManager.GetSuffixByDigit(temporaryVoiceDownloadInfo.TotalSize), () => this.ExecuteNextProcessing(param));
      }
    }
  }
}
