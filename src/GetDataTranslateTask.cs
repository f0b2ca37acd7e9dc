/*
 * Fetches the bound email from the manager's translate-info URL, stores it on the manager and sets
 * isTranslate when it is non-empty.
 */
using Cute;
using UnityEngine;
using Wizard;

public class GetDataTranslateTask : NetworkTask
{
    public override string Url
    {
        get { return NtDataTranslateManager.GetInstance().GetTranslateInfoUrl(); }
    }

    protected override int Parse()
    {
        var status = base.Parse();
        // A status other than 1 returns early, leaving the manager's previous email and flag
        // unchanged.
        if (status != 1) { return status; }
        var email = ResponseData["data"]["email_address"].ToString();
        NtDataTranslateManager.GetInstance().curBindEmail = email;

        if (string.IsNullOrEmpty(email))
        {
            NtDataTranslateManager.GetInstance().isTranslate = false;
        }
        else
        {
            NtDataTranslateManager.GetInstance().isTranslate = true;
        }

        return status;
    }

}
