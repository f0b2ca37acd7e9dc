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
	}

	void Update()
	{
		GameMgr.GetIns().Update();
	}
}
