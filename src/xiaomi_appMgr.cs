/*
 * Order-check hook for its channel, found by name through UnisdkExtension: sets balance, VIP,
 * level, party, role and server names in the SDK's user info and uploads them.
 */
using UnityEngine;

public class xiaomi_appMgr
{
	public void BeforeCheckOrder()
	{
		var uniMgr = UnisdkMgr.GetInstance();
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_BALANCE", uniMgr.Balance);
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_VIP", uniMgr.Vip);
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_GRADE", uniMgr.RoleLevel);
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_ORG", uniMgr.PartyName);
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_NAME", uniMgr.RoleName);
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_HOSTNAME", uniMgr.ServerName);

		NtUniSdk.Unity3d.SdkU3d.ntUpLoadUserInfo();
	}
}
