/*
 * Hooks for its channel, found by name through UnisdkExtension: extra login parameters read from
 * SDK properties, and role and server details uploaded before an order check.
 */
using System.Collections.Generic;

using UnityEngine;

public class yykjMgr
{

    public List<string> GetExtensionParam()
    {
        // The order is fixed, channel first and then user id. A missing property gives an empty
        // string, so the list always has two entries.
        List<string> ls = new List<string>();

        string yh_sdk_channel = NtUniSdk.Unity3d.SdkU3d.getPropStr("N_SDK_CHANNEL", "");
        UnisdkMgr.GetInstance().Log("yh_sdk_channel: " + yh_sdk_channel);
        ls.Add(yh_sdk_channel);

        string yh_sdk_uid = NtUniSdk.Unity3d.SdkU3d.getPropStr("N_SDK_UID", "");
        UnisdkMgr.GetInstance().Log("yh_sdk_uid: " + yh_sdk_uid);
        ls.Add(yh_sdk_uid);

        return ls;
    }

	public void BeforeCheckOrder()
	{
		var uniMgr = UnisdkMgr.GetInstance();
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_HOSTNAME", uniMgr.ServerName);
		NtUniSdk.Unity3d.SdkU3d.setPropStr("USERINFO_UID", uniMgr.RoleId);
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_NAME", uniMgr.RoleName);
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_GRADE", uniMgr.RoleLevel);
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_HOSTID", uniMgr.ServerId);

		NtUniSdk.Unity3d.SdkU3d.ntUpLoadUserInfo();
	}
}
