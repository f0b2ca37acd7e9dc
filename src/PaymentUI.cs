/*
 * Shows the shop's purchase dialogs and loading overlays, building every message from system text
 * keys. Most result handlers pick a header and body key, apply defaults for empty arguments, and
 * pass them to createNewDialog, which builds a single-OK dialog at panel depth 3000. The timeout
 * handlers return early while a battle manager instance exists, so no dialog appears during a
 * battle. StartLoading and StopLoading bracket a store request: the first can start a timer on
 * PaymentImpl and the second always stops it. The PC-only handlers build their own dialogs, with
 * button callbacks that either finish the purchase or open a browser page.
 */
using UnityEngine;
using System.Collections;
using Cute;
using Wizard;

/// <summary>
/// 課金処理のインターフェースを定義するクラス
/// プラットフォーム系の共通処理をエミュレータなどで行うために使用
/// </summary>
public class PaymentUI
{
    #region FinishEvents
    #region 課金
    /// <summary>
    /// ポイント交換成功時のUI制御
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    public IEnumerator GooglePlayPointRewardFinished (string message)
    {
        // After a half-second delay the loop polls again on each frame, because yielding 0 resumes
        // on the next frame. The dialog appears only once no network connection, timeout or error
        // is pending and no other dialog is open; if one of these never clears, it is never shown.
        yield return new WaitForSeconds (0.5f);
        // 通信中、タイムアウト中、エラー時、ダイアログが出ている場合は表示待ち
        while (Cute.Toolbox.NetworkManager.isConnect
            || Cute.Toolbox.NetworkManager.isTimeOut
            || Cute.Toolbox.NetworkManager.isError
            || UIManager.GetInstance().isOpenDialog ())
        {
            yield return 0;

        }
        // The header comes from key Common_0021 and the caller's message is the body; the size
        // stays at the helper's default, S.
        createNewDialog (Data.SystemText.Get ("Common_0021"), message);
    }

    /// <summary>
    /// 購入完了のメッセージ用
    /// </summary>
    /// <param name="name"></param>
    /// <param name="amount"></param>
    /// <param name="sum"></param>
    public void PurchaseFinished(string name = "", int amount = 0, int sum = 0)
    {
        // A null or empty name falls back to the text under Common_0201, which is then the only
        // substitution argument for Shop_0022; amount and sum are not read.
        if (string.IsNullOrEmpty(name))
            name = Data.SystemText.Get("Common_0201");

        string message = Data.SystemText.Get("Shop_0022", new string[] { name });
        createNewDialog("", message);
    }
    /// <summary>
    /// 購入失敗のメッセージ用
    /// </summary>
    /// <param name="name"></param>
    /// <param name="amount"></param>
    /// <param name="sum"></param>
    public void PurchaseFailed(string name = "", int amount = 0, int sum = 0)
    {
        // Failure and cancellation share header Shop_0025 and differ only in the body key,
        // Shop_0084 here and Shop_0085 below.
        var sysText = Data.SystemText;
        string header = sysText.Get("Shop_0025");
        string message = sysText.Get("Shop_0084");
        createNewDialog(header, message);
    }
    /// <summary>
    /// 購入キャンセルのメッセージ用
    /// </summary>
    /// <param name="name"></param>
    /// <param name="amount"></param>
    /// <param name="sum"></param>
    public void PurchaseCancelled(string name = "", int amount = 0, int sum = 0)
    {
        var sysText = Data.SystemText;
        string header = sysText.Get("Shop_0025");
        string message = sysText.Get("Shop_0085");
        createNewDialog(header, message);
    }
    /// <summary>
    /// タイムアウト時のメッセージ用
    /// </summary>
    /// <param name="message"></param>
    /// <param name="title"></param>
    /// <param name="size"></param>
    public void PurchaseTimeOut(string message = "", string title="", DialogBase.Size size= DialogBase.Size.M)
    {
        // A live battle manager suppresses this dialog entirely, so a timeout during a battle
        // leaves no message.
        if(BattleManagerBase.GetIns()!=null)
        {
            return;
        }
        var sysText = Data.SystemText;
        // Only empty arguments get defaults, so callers can override the title or message one at a
        // time; the size defaults to M rather than the helper's S.
        if (string.IsNullOrEmpty(title))
        {
            title = sysText.Get("Shop_0025");
        }
        if (string.IsNullOrEmpty(message))
        {
            message = sysText.Get("Shop_0086");
        }
        createNewDialog(title, message, size);
    }
    /// <summary>
    /// 商品一覧の取得がタイムアウトした時
    /// </summary>
    public void ProductListInitTimeOut() 
    {
        if(BattleManagerBase.GetIns()!=null)
        {
            return;
        }
        var sysText = Data.SystemText;
        string header = sysText.Get("Shop_0094");
        string message = sysText.Get("Shop_0093");
        createNewDialog(header, message, DialogBase.Size.M);
    }

    /// <summary>
    /// ストア連携での商品一覧取得時にローディングを開始する
    /// 引数には、商品一覧取得時のタイマー処理をするかどうかもセットする
    /// 取得処理中にエラーが発生する場合があるので、ストアの一覧取得時はそのタイマー処理を使用する
    /// </summary>
    /// <param name="useTimeCount">商品一覧取得専用</param>
    public void StartLoading(bool useTimeCount = false, bool forProductListInit = false)
    {
        // The timer starts only on request, and forProductListInit is passed through unchanged;
        // the loading overlay below is shown either way.
        if(useTimeCount)
        {
            PaymentImpl.GetInstance().StartTimeCount(forProductListInit);
        }

        UIManager.GetInstance().createInSceneCenterLoading(false, false, true, null);
    }
    /// <summary>
    /// ストア連携での商品一覧取得時にローディングを停止する
    /// </summary>
    public void StopLoading()
    {
        // The timer is stopped whether or not StartLoading started one.
        PaymentImpl.GetInstance().StopTimeCount();
        UIManager.GetInstance().closeInSceneCenterLoading(true, false);
    }
    #endregion
    #endregion

    #region on Helper
#pragma warning disable 618
    /// <summary>
    /// Only an exact empty string skips the title, and a null title is still passed to
    /// SetTitleLabel.
    /// </summary>
    private static void createNewDialog(string title, string message, DialogBase.Size size = DialogBase.Size.S)
    {
        var dialog = UIManager.GetInstance().CreateDialogClose (false);
        dialog.SetButtonLayout (DialogBase.ButtonLayout.OkBtn);
        if (title != "")
        {
            dialog.SetTitleLabel (title);
        }
        dialog.SetText (message, false);
        dialog.SetSize(size);
        dialog.SetPanelDepth(3000, false);
    }

    /// <summary>
    /// textIdから文章を取得
    /// </summary>
    /// <param name="text_id"></param>
    /// <returns></returns>
    public string GetText(string text_id)
    {
        return Data.SystemText.Get(text_id);
    }
    #endregion

#pragma warning restore 618

    #region PC版用ダイアログ

    /// <summary>
    /// 購入成功（DMMポイント再接続）時に表示するダイアログ
    /// </summary>    
    /// <param name="productId"></param>
    /// <param name="name"></param>
    /// <param name="amount"></param>
    /// <param name="sum"></param>
    public void PurchaseConfirm(string productId, string name = "", int amount = 0, int sum = 0)
    {
        if (string.IsNullOrEmpty(name))
            name = Data.SystemText.Get("Common_0201");

        // Unlike createNewDialog, this dialog has two buttons, and the delegate set below decides
        // what the first one does.
        DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
        string message = "";
        // When amount is at most sum, e.g. 500 against 1200, Shop_0110 is shown and the button
        // finishes the purchase for productId. With 1500 against 1200, Shop_0111 is shown and the
        // button opens an external page in the browser instead. Both texts receive name and sum,
        // not amount.
        if (amount <= sum)
        {
            message = Data.SystemText.Get("Shop_0110", new string[] { name, sum.ToString() });
            dialog.SetButtonDelegate(
                new EventDelegate(delegate ()
                {
                    PaymentPC.GetInstance().purchaceFinish(productId);
                }),
                null, null, null);
        }
        else
        {
            message = Data.SystemText.Get("Shop_0111", new string[] { name, sum.ToString() });
            dialog.SetButtonDelegate(
                new EventDelegate(delegate ()
                {
                    Application.OpenURL("https://point.dmm.com/choice/pay");
                }),
                null, null, null);
        }
        dialog.SetText(message, false);
        dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
        dialog.SetTitleLabel(Data.SystemText.Get("Shop_0003"));
        dialog.SetSize(DialogBase.Size.M);
        dialog.SetPanelDepth(3000, false);
    }

    /// <summary>
    /// 購入失敗した時に表示するダイアログ
    /// </summary>    
    /// <param name="resultCode">リザルトコード</param>
    public void PurchaseFailedPC(NetworkTask.ResultCode resultCode)
    {
        // Only a TimeOut result produces a dialog: an error dialog created under the id
        // TIMEOUT_NORETRY, whose title and text are then replaced. Any other result code returns
        // with no UI.
        if (resultCode == NetworkTask.ResultCode.TimeOut)
        {
            DialogBase dialog = ErrorDialog.Dialog.Create("TIMEOUT_NORETRY");
            SystemText texts = Data.SystemText;
            dialog.SetTitleLabel(texts.Get("ErrorHeader_0012"));
            dialog.SetText(texts.Get("Error_0006"), false);
        }
    }
    #endregion
}
