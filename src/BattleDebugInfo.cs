/*
 * Holds battle debug values, with Awake pointing static Info at the scene's component.
 */
using UnityEngine;

public class BattleDebugInfo : MonoBehaviour
{
	public int startPlayerPp = 0;
	public int cemeteryCount = 0;

	public static BattleDebugInfo Info = new BattleDebugInfo();

	void Awake()
	{
		Info = this.gameObject.GetComponent<BattleDebugInfo>();
	}
}
