/*
 * On Start, doubles Time.timeScale when DebugFastSpeed is set and, when DebugBattlePPMax is set,
 * gives BattleDebugInfo.Info a starting player PP of 10.
 */
using UnityEngine;
using Wizard.Battle;

public class TestBattle : MonoBehaviour
{
    [SerializeField]
    bool DebugBattleTurnFirst = true;

    [SerializeField]
    bool DebugFastSpeed = true;

    [SerializeField]
    bool DebugBattlePPMax = true;

    [SerializeField]
    bool DebugBattleTurnAfter = false;

    void Start()
    {
		if (DebugFastSpeed) {
			Time.timeScale = 2;
		}

		if (DebugBattlePPMax) {
			BattleDebugInfo.Info.startPlayerPp = 10;
		}
    }

    void Update()
    {
        
    }

}
