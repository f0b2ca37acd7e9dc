/*
 * Confirms the deck picked in the deck selection dialog, adding the voice download size when a
 * download is needed. The confirm dialog is layered above the selection dialog. With no deck the
 * step passes straight on; on confirm it closes the selection dialog, clears its reference and
 * continues the chain.
 */
using Cute;
using Wizard.Battle;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  public class DeckSelectionConfirmDialogDisplay : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      if (param.DeckData == null)
      {
        this.ExecuteNextProcessing(param);
      }
      else
      {
        ScenarioTemporaryVoice.DownloadInfo temporaryVoiceDownloadInfo = param.TemporaryVoiceDownloadInfo;
        DialogBase dialog;
        if (temporaryVoiceDownloadInfo == null || !temporaryVoiceDownloadInfo.NeedsDownload)
          dialog = DeckSelectionConfirmDialog.OpenDeckConfirmDialog(param.DeckData, () => this.OnClickNextButton(param));
        else
          dialog = DeckSelectionConfirmDialog.OpenDeckAndDownloadConfirmDialog(param.DeckData, AssetManager.GetSuffixByDigit(temporaryVoiceDownloadInfo.TotalSize), () => this.OnClickNextButton(param));
        dialog.SetPanelDepthAboveDialog(param.DeckSelectionDialog);
      }
    }

    private void OnClickNextButton(Parameter param)
    {
      param.DeckSelectionDialog.CloseWithoutSelect();
      param.DeckSelectionDialog = null;
      this.ExecuteNextProcessing(param);
    }
  }
}
