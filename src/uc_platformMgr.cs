/*
 * Channel hooks found by name through UnisdkExtension. Before an order check, the role and server
 * details go into the SDK's user info and are uploaded. On entering a server, they are set as SDK
 * properties.
 */
using UnityEngine;

public class uc_platformMgr
{
	public void BeforeCheckOrder()
	{
		var uniMgr = UnisdkMgr.GetInstance();
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_GRADE", uniMgr.RoleLevel);
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_UID", uniMgr.RoleId);
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_NAME", uniMgr.RoleName);
		NtUniSdk.Unity3d.SdkU3d.setUserInfo("USERINFO_HOSTID", uniMgr.ServerId);

		// The upload comes last so it carries the values just set.
		NtUniSdk.Unity3d.SdkU3d.ntUpLoadUserInfo();
	}

	public void OnEnterServer()
	{
		var uniMgr = UnisdkMgr.GetInstance();
		NtUniSdk.Unity3d.SdkU3d.setPropStr("USERINFO_UID", uniMgr.RoleId);
		NtUniSdk.Unity3d.SdkU3d.setPropStr("USERINFO_NAME", uniMgr.RoleName);
		NtUniSdk.Unity3d.SdkU3d.setPropStr("USERINFO_GRADE", uniMgr.RoleLevel);
		NtUniSdk.Unity3d.SdkU3d.setPropStr("USERINFO_HOSTID", uniMgr.ServerId);
		NtUniSdk.Unity3d.SdkU3d.setPropStr("USERINFO_HOSTNAME", uniMgr.ServerName);
	}

	public void OnQuit()
	{
	}
}
