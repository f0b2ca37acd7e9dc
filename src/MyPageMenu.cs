using Cute;
using UnityEngine;
using Wizard;

/// <summary>The home screen's menu; Instance is the one shown.</summary>
public class MyPageMenu : MonoBehaviour
{
	public static MyPageMenu Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>Gets the home screen's data again, e.g. after a purchase.</summary>
	public void RefreshMyPageInfo()
	{
		StartCoroutine(Toolbox.NetworkManager.Connect(GameMgr.GetIns().GetMyPageTask(), null, BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode));
	}
}
