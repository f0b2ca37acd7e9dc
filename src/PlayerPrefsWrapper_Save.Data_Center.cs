/*
 * Gives preference keys a view-id suffix. GetViewIdStr returns SaveViewId_CN as text when the key
 * contains any listed fragment, and an empty string otherwise. SaveViewId_CN must be set before
 * lookups.
 */
using System;
using System.Linq;
using Wizard;
using FIL.Foundation.LogProto;

public class PlayerSaveDataBindViewID_NT
{
    public static int SaveViewId_CN = 0;

    public static string[] NeedBindViewIdKey = {
        PlayerPrefsWrapper.CLASS_SELECTION_CN.Key,
        AppRater.key_rate_time_flag,
        PlayerPrefsWrapper.LAST_ENTRY_DATE.Key,
        "SignAppear_",
        PlayerPrefsWrapper.ENABLE_PUSH_NOTIFICATION.Key,
        "GMSDKFinishTask",
        "Month_Card",
        "NtActivityPanel",
        "FIRST_TIPS",
        "NT_FIRSTTIPS"
    };


    public static string GetViewIdStr(string key)
    {
        string str = "";
        if (!string.IsNullOrEmpty(key))
        {
            for (int i = 0; i < NeedBindViewIdKey.Length; i++)
            {
                // This is a substring match, so a key such as "SignAppear_7" matches
                // "SignAppear_".
                if (key.Contains(NeedBindViewIdKey[i]))
                {
                    str = getViewIdCNStr();
                    break;
                }
            }
        } 
        return str;
    }

    public static string getViewIdCNStr()
    {
        string str = "";
        // Zero counts as unset and gives an empty string, so matching keys get no suffix.
        if (SaveViewId_CN != 0)
        {
            str = SaveViewId_CN.ToString();

        }
        return str;
    }



}
