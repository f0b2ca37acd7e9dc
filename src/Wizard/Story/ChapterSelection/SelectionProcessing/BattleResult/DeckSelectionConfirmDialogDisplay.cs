/*
 * Shows the confirmation dialog for the chosen deck after a battle. A download-aware variant
 * showing the total size is used when voice data still has to be downloaded. Confirming plays the
 * decide sound, calls the deck-decide callback and closes the deck selection dialog. It then
 * records whether voice should play before passing the parameter on.
 */
using Cute;
using UnityEngine;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.BattleResult
{
    /// <summary>
    /// 決定確認ダイアログの表示処理
    /// </summary>
    public class DeckSelectionConfirmDialogDisplay : ProcessingBase
    {
        public override void Execute(Parameter param)
        {
            // 編成が無い場合は何もしない
            if (param.DeckData == null)
            {
                ExecuteNextProcessing(param);
                return;
            }

            // voiceのダウンロード情報が無い場合は決定確認ダイアログのみ表示
            ScenarioTemporaryVoice.DownloadInfo info = param.TemporaryVoiceDownloadInfo;
            DialogBase dialog = null;
            if (info == null || !info.NeedsDownload)
            {
                dialog = DeckSelectionConfirmDialog.OpenDeckConfirmDialog(param.DeckData, () => OnClickNextButton(param));
            }
            // ダウンロード情報がある場合は編成と、キャラボとテロップのダウンロードの確認ダイアログを表示
            else
            {
                var suffixLabel = AssetManager.GetSuffixByDigit(info.TotalSize);
                dialog = DeckSelectionConfirmDialog.OpenDeckAndDownloadConfirmDialogForBattleResult(param.DeckData, suffixLabel, isPlayVoice => OnClickNextButton(param, isPlayVoice));
            }
            // DeckSelectionDialog is assigned together with DeckData by
            // DeckSelectionDialogDisplay, and the new dialog is layered above it.
            dialog.SetPanelDepthAboveDialog(param.DeckSelectionDialog);
        }

        private void OnClickNextButton(Parameter param, bool? isPlayVoice = null)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            param.DeckDecideCallback.Call();

            param.DeckSelectionDialog.CloseWithoutSelect();
            param.DeckSelectionDialog = null;

            // null means the plain dialog was used, so IsPlayVoice keeps its value. Choosing not
            // to play drops the download info, which leaves the download step nothing to fetch.
            if (isPlayVoice != null)
            {
                param.IsPlayVoice = isPlayVoice.Value;
                // 再生しなかった場合はキャッシュをクリア
                if (isPlayVoice.Value == false)
                {
                    param.TemporaryVoiceDownloadInfo = null;
                }
            }

            ExecuteNextProcessing(param);
        }
    }
}
