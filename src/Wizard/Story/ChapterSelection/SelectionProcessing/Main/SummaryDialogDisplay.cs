/*
 * Shows the chapter summary, adding character selection when the chapter has duplicate deck
 * classes. Once the user presses next, it records the voice choice and any selected character. An
 * open sub-chapter dialog sits beneath the summary and is closed on next, so the chain continues
 * with only later dialogs on screen.
 */
using Cute;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  public class SummaryDialogDisplay : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      param.IsPlayVoice = null;
      param.CharaDataSelectedInSummaryDialog = null;
      DialogBase nextDialog;
      if (param.ChapterData.IsDuplicateDeckClass)
        nextDialog = SummaryWithCharaSelectionDialog.Open(param.CommonPrefabContainer.SummaryWithCharaSelectionDialogPrefab, param.ScenarioSummary, param.ChapterData, param.SubChapterId, (isPlayVoice, selectedCharaData) => this.OnClickNextButton(param, isPlayVoice, selectedCharaData));
      else
        nextDialog = SummaryDialog.Open(param.CommonPrefabContainer.SummaryDialogPrefab, param.ScenarioSummary, param.SectionData, param.ChapterData, param.SubChapterId, isPlayVoice => this.OnClickNextButton(param, isPlayVoice, null));
      // Set only when the sub-chapter step opened a dialog.
      DialogBase chapterDialog = param.SubChapterSelectionDialog;
      if (chapterDialog != null)
        nextDialog.SetPanelDepthAboveDialog(chapterDialog);
    }

    private void OnClickNextButton(Parameter param, bool isPlayVoice, ClassCharacterMasterData selectedCharaData)
    {
      param.IsPlayVoice = new bool?(isPlayVoice);
      // Null when the plain summary dialog was used.
      param.CharaDataSelectedInSummaryDialog = selectedCharaData;
      DialogBase subChapterSelectionDialog = param.SubChapterSelectionDialog;
      if (subChapterSelectionDialog != null)
      {
        subChapterSelectionDialog.CloseWithoutSelect();
        param.SubChapterSelectionDialog = null;
      }
      this.ExecuteNextProcessing(param);
    }
  }
}
