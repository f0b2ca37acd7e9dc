/*
 * Sends an email address to the manager's set-translate URL. SetParameter must be called first so
 * Params carries email_address, and Parse passes the base status through.
 */
using Cute;
using UnityEngine;
using Wizard;

public class SetDataTranslateTask : NetworkTask
{
    public override string Url
    {
        get { return NtDataTranslateManager.GetInstance().GetSetTranslateInfoUrl(); }
    }

    public void SetParameter(string address)
    {
        var param = new SetDataTranslateTaskParam();
        param.email_address = address;

        Params = param;
    }

    protected override int Parse()
    {
        var status = base.Parse();
        return status;
    }

    public class SetDataTranslateTaskParam : BaseParam
    {
        public string email_address;
    }
}
