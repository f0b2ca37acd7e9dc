using UnityEngine;

/// <summary>Runs the battle's coroutines on an object of its own, made on first use.</summary>
public class BattleCoroutine : MonoBehaviour
{
	private static BattleCoroutine _instance;

	public static BattleCoroutine GetInstance()
	{
		if (_instance == null)
		{
			_instance = new GameObject("BattleCoroutine").AddComponent<BattleCoroutine>();
		}
		return _instance;
	}
}
