using UnityEngine;

/// <summary>Shares to other apps through the SDK and keeps the outcome of the last share.</summary>
public class NgShareMgr
{
	private static NgShareMgr s_Instance;

	public int LastShareCode { get; private set; } = -1;

	/// <summary>Whether sharing is open: the share channels as a whole are not closed.</summary>
	public static bool IsOpenShare()
	{
		return NgShareDataMgr.GetInstance().GetState(NgShareDataMgr.ChannelType.ALL_CHANNEL) == NgShareDataMgr.ChannelState.OPEN;
	}

	public static NgShareMgr getInstance()
	{
		if (s_Instance == null) {
			s_Instance = new NgShareMgr();
		}
		return s_Instance;
	}

	public void OnShareCallBack(int code, string msg)
	{
		LastShareCode = code;
		Debug.Log("Share finished: " + code + " " + msg);
	}
}
