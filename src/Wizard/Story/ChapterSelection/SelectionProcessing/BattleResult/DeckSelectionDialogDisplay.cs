/*
 * Opens the deck selection dialog for a battle result unless the chapter uses a fixed deck. The
 * chain advances only when the dialog reports a selection, and at that point the dialog and the
 * chosen deck are stored on the parameter.
 */
using UnityEngine;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.BattleResult
{
    /// <summary>
    /// 編成選択ダイアログの表示処理
    /// </summary>
    public class DeckSelectionDialogDisplay : ProcessingBase
    {
        public override void Execute(Parameter param)
        {
            // Cleared first so that a fixed-deck chapter leaves DeckData null, which makes the
            // confirm step skip. It also keeps values from an earlier pass from carrying over.
            param.DeckSelectionDialog = null;
            param.DeckData = null;
            // ストーリー編成ロジックの場合は非表示
            if (param.ChapterData.IsFixedDeck)
            {
                ExecuteNextProcessing(param);
                return;
            }

            // 編成選択表示
            param.CoroutineObject.StartCoroutine(DeckSelectionDialog.OpenCoroutineForBattleResult(
                param.SelectedStoryInfo,
                param.ChapterData,
                param.CharaDataSelectedInSummaryDialog,
                param.DeckSelectionDialogDefaultFormat,
                param.DeckSelectionDialogDefaultAttribute,
                (deckSelectionDialog, deckData) =>
                {
                    // 編成選択ダイアログクラスと選択編成クラスの取得
                    param.DeckSelectionDialog = deckSelectionDialog;
                    param.DeckData = deckData;
                    // 次の処理を実行
                    ExecuteNextProcessing(param);
                },
                param.DeckSelectionDialogCloseCallback));
        }
    }
}
