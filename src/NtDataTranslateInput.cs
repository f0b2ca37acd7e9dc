/*
 * Validates an email address entered twice and shows a live hint under the fields. When both
 * entries are valid and match, UpLoadEmail hands the address to a caller. All messages come from
 * the manager's TranslateInfo, which must be set before Start because its fields are read there.
 */
using System;
using System.Text.RegularExpressions;
using Cute;
using UnityEngine;

public class NtDataTranslateInput : MonoBehaviour
{
    public UIInput InputEmail1;
    public UIInput InputEmail2;

    public UILabel TxtEmailTitle1;
    public UILabel TxtEmailTitle2;
    public UILabel TxtEmailTip;

    public string EmailAddress;

    NtDataTranslateInfo info;

    void Start()
    {
        initUI();
        initEventListener();
    }

    void initUI()
    {
        info = NtDataTranslateManager.GetInstance().TranslateInfo;
        TxtEmailTitle1.text = info.emailAddress1;
        TxtEmailTitle2.text = info.emailAddress2;
        TxtEmailTip.text = string.Empty;
    }

    void initEventListener()
    {
        EventDelegate.Add(InputEmail1.onChange, onValueChange);
        EventDelegate.Add(InputEmail2.onChange, onValueChange);
    }

    void onValueChange()
    {
        // The mismatch hint is held back while the second field is still empty. For example, a
        // valid first address with nothing in the second leaves the tip blank.
        if (checkInput().Equals(info.emailAddressTip1))
        {
            if (!string.IsNullOrEmpty(InputEmail2.value))
            {
                TxtEmailTip.text = checkInput();
            }else
            {
                TxtEmailTip.text = "";
            }
        }else
        {
            TxtEmailTip.text = checkInput();
        }
    }

    /// <summary>
    /// Returns an empty string when input is valid, emailAddressTip2 for an empty or malformed
    /// first address, and emailAddressTip1 when the second entry differs, compared
    /// case-sensitively.
    /// </summary>
    string checkInput()
    {
        string tip = string.Empty;
        string email1 = InputEmail1.value;
        string email2 = InputEmail2.value;
        if (string.IsNullOrEmpty(email1))
        {
            tip = info.emailAddressTip2;
        }else if (!Regex.IsMatch(email1, "(?i)^([a-z0-9\\+_\\-]+)(\\.[a-z0-9\\+_\\-]+)*@([a-z0-9\\-]+\\.)+[a-z]{2,6}$"))
        {
            tip = info.emailAddressTip2;
        }else if (!email2.Equals(email1))
        {
            tip = info.emailAddressTip1;
        }
        return tip;
    }

    public void UpLoadEmail(Action callback)
    {        
        string tip = checkInput();
        if (string.IsNullOrEmpty(tip))
        {
            EmailAddress = InputEmail1.value;
            callback.Call();
        }else
        {
            // On failure the tip is shown in a dialog and callback is not run.
            DialogBase dlg = UIManager.GetInstance().CreateDialogClose(false); //create in structure dialog                
            dlg.SetTitleLabel(info.ERROR_TITLE);
            dlg.SetText(tip, false);                          //テキストを設定
            dlg.SetButtonLayout(DialogBase.ButtonLayout.DecisionBtn);
            dlg.SetPanelDepth(6000, false); //最前面に表示        
        }
    }
}
