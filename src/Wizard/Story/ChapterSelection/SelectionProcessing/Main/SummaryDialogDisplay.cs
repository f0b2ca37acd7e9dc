using Cute;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  /// <summary>
  /// Shows the chapter summary, with character selection when the chapter has a duplicate deck
  /// class.
  /// </summary>
  public class SummaryDialogDisplay : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      // Cleared so later steps see values from this confirmation only.
      param.IsPlayVoice = new bool?();
      param.CharaDataSelectedInSummaryDialog = (ClassCharacterMasterData) null;
      DialogBase nextDialog;
      if (param.ChapterData.IsDuplicateDeckClass)
        nextDialog = SummaryWithCharaSelectionDialog.Open(param.CommonPrefabContainer.SummaryWithCharaSelectionDialogPrefab, param.ScenarioSummary, param.ChapterData, param.SubChapterId, (System.Action<bool, ClassCharacterMasterData>) ((isPlayVoice, selectedCharaData) => this.OnClickNextButton(param, isPlayVoice, selectedCharaData)));
      else
        nextDialog = SummaryDialog.Open(param.CommonPrefabContainer.SummaryDialogPrefab, param.ScenarioSummary, param.SectionData, param.ChapterData, param.SubChapterId, (System.Action<bool>) (isPlayVoice => this.OnClickNextButton(param, isPlayVoice, (ClassCharacterMasterData) null)));
      // The summary dialog is drawn above the sub-chapter dialog when one is still open.
      DialogBase chapterDialog = param.SubChapterSelectionDialog;
      if ((UnityEngine.Object) chapterDialog != (UnityEngine.Object) null)
        nextDialog.SetPanelDepthAboveDialog(chapterDialog);
    }

    private void OnClickNextButton(Parameter param, bool isPlayVoice, ClassCharacterMasterData selectedCharaData)
    {
      param.IsPlayVoice = new bool?(isPlayVoice);
      param.CharaDataSelectedInSummaryDialog = selectedCharaData;
      DialogBase subChapterSelectionDialog = param.SubChapterSelectionDialog;
      // The sub-chapter dialog is closed only after the summary is confirmed and then cleared, so
      // later dialogs do not layer on top of it.
      if ((UnityEngine.Object) subChapterSelectionDialog != (UnityEngine.Object) null)
      {
        subChapterSelectionDialog.CloseWithoutSelect();
        param.SubChapterSelectionDialog = (DialogBase) null;
      }
      this.ExecuteNextProcessing(param);
    }
  }
}
