using UnityEngine;

/// <summary>Shares to other apps through the SDK and keeps the outcome of the last share.</summary>
public class NgShareMgr
{
	private static NgShareMgr s_Instance;

	public int LastShareCode { get; private set; } = -1;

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
