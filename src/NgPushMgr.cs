using UnityEngine;

/// <summary>Push notification manager, created on first use.</summary>
public class NgPushMgr
{
	private static NgPushMgr _instance;

	public static NgPushMgr instance
	{
		get {
			if (_instance == null) {
				_instance = new NgPushMgr();
				Debug.Log("NgPushMgr created");
			}
			return _instance;
		}
	}
}
