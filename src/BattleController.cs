using System;
using System.Collections;

/// <summary>
/// The battle scene's base: ends the battle running (its managers go, so the next battle builds
/// its own) and leaves for the scene asked.
/// </summary>
public class BattleController : UIBase
{
	/// <summary>True once the battle running has been ended.</summary>
	public bool IsBattleEnded { get; private set; }

	/// <summary>Ends the battle and opens nextScene; onChange runs once it is open.</summary>
	public void BattleEnd(UIManager.ViewScene nextScene, Action onChange, object param2, object param3 = null)
	{
		EndBattle();
		UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam();
		param.OnChange = onChange;
		UIManager.GetInstance().ChangeViewScene(nextScene, param);
	}

	/// <summary>Ends a fast battle and runs onEnd.</summary>
	public void BattleEndOCFast(Action onEnd)
	{
		EndBattle();
		onEnd.Call();
	}

	/// <summary>Ends the battle running, over a frame, then calls back.</summary>
	public IEnumerator BattleEnd(Action callback)
	{
		yield return null;
		EndBattle();
		callback.Call();
	}

	private void EndBattle()
	{
		IsBattleEnded = true;
		GameMgr.GetIns().DestroyBattleManagements();
	}
}
