using UnityEngine;

/// <summary>
/// The _Game scene's root behaviour: creates the game's managers on its own object when the scene
/// loads, and runs them each frame.
/// </summary>
public class GameMain : MonoBehaviour
{
	void Awake()
	{
		GameMgr.CreateIns();
		GameMgr.GetIns().CreateMgrIns(gameObject);
		GameMgr.GetIns().Init();
		// The device's first check for the simple battle effects, once the master data is read.
		StartCoroutine(Zenvalor.NtSimpleEffectMgr.GetInstance().CorointeFirstCheckDevicePerformance());
	}

	void Update()
	{
		GameMgr.GetIns().Update();
	}
}
