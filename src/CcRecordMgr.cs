/*
 * Holds one lazily created manager that starts or stops the SDK's CC window service and logs each
 * switch through LogHelper. Callers get it from getInstance and switch the service with
 * ToggleCCService.
 */
using UnityEngine;


public class CcRecordMgr
{
	private static CcRecordMgr m_inst;
	private int CC_State;

	private CcRecordMgr()
	{
	}

	#region PublicMethods
	public static CcRecordMgr getInstance()
	{
		if (m_inst == null)
		{
			m_inst = new CcRecordMgr();
		}
		return m_inst;
	}		

	/// <summary>
	/// Accepts every channel, so SetChannel always goes on to StarCcService.
	/// </summary>
	public bool CanOpenByChannel(int channel)
	{
		return true;
	}

	public void SetChannel(int channel)
	{
		if (CanOpenByChannel(channel))
		{
			StarCcService();
		}
	}

	public void log(string str)
	{
		LogHelper.Log(str);
	}

	/// <summary>
	/// 更改窗口状态
	/// </summary>
	/// <returns>更改前状态</returns>
	public int ToggleCCService()
	{
		// The state is read before acting: a closed window starts the service, any other state
		// stops it, and the state from before the switch is returned.
		int CurState = NtUniSdk.Unity3d.SdkU3d.getCCWindowState();
		if (CurState == (int)NtUniSdk.Unity3d.ConstProp.WIN_STATE_CLOSE)
		{
			StarCcService();
		}
		else
		{
			StopCcService();
		}
		return CurState;
	}

	public bool StarCcService()
	{
		log("CC start");
		return true;
	}

	/// <summary>
	/// 关闭悬浮
	/// </summary>
	public bool StopCcService()
	{
		log("CC stop");
		NtUniSdk.Unity3d.SdkU3d.ntCCStopService();
		CC_State = NtUniSdk.Unity3d.ConstProp.WIN_STATE_CLOSE;
		return true;
	}
	#endregion

}
