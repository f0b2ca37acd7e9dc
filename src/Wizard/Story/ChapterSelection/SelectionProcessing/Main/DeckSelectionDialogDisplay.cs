/*
 * Opens the deck selection dialog when the chapter has a battle and no fixed deck, storing the
 * dialog and the chosen deck before continuing. Otherwise both stay null and the chain continues
 * at once. Clearing them first keeps values from an earlier run from carrying over.
 */
using Cute;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  public class DeckSelectionDialogDisplay : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      param.DeckSelectionDialog = null;
      param.DeckData = null;
      if (!param.ChapterData.IsDoBattle || param.ChapterData.IsFixedDeck)
      {
        this.ExecuteNextProcessing(param);
      }
      else
      {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        param.CoroutineObject.StartCoroutine(DeckSelectionDialog.OpenCoroutine(param.SelectedStoryInfo, param.ChapterData, param.CharaDataSelectedInSummaryDialog, (deckSelectionDialog, deckData) =>
        {
          param.DeckSelectionDialog = deckSelectionDialog;
          param.DeckData = deckData;
          this.ExecuteNextProcessing(param);
        }));
      }
    }
  }
}
