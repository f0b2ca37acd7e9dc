/*
 * When the chapter has sub-chapters, opens the sub-chapter selection dialog and stores the open
 * dialog and the chosen id before continuing. Otherwise both stay null and the chain continues.
 * The dialog stays open so later dialogs can layer above it.
 */
using Cute;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  public class SubChapterSelectionDialogDisplay : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      param.SubChapterSelectionDialog = null;
      param.SubChapterId = null;
      if (!param.ChapterData.ExistsSubChapter)
      {
        this.ExecuteNextProcessing(param);
      }
      else
      {
        param.CoroutineObject.StartCoroutine(new SubChapterSelectionDialog().OpenCoroutine(param.CommonPrefabContainer.SubChapterSelectionDialogPrefab, param.ScenarioSummary, param.SectionId, param.SectionClassId, param.ChapterData, (dialog, subChapterId) =>
        {
          param.SubChapterSelectionDialog = dialog;
          param.SubChapterId = new int?(subChapterId);
          this.ExecuteNextProcessing(param);
        }));
      }
    }
  }
}
