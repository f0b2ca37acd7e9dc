/*
 * Turns off turn timing for watch mode: turn time never decrements, forced turn end reports false,
 * and timer repositioning does nothing.
 */
using UnityEngine;
using Wizard.Battle;
using Wizard;
using Wizard.Battle.Endless;

//見学者モード用のターン終了管理
//見学者のターンなない
public class WatchTurnEndTimeController : TurnEndTimeController
{

    public WatchTurnEndTimeController(BattleManagerBase battleMgr, BattlePlayer battlePlayer, ITurnEndButtonUI turnEnd)
        : base(battleMgr, battlePlayer, turnEnd)
    {
    }

    /// <summary>
    /// The setter discards its value, so this property stays false however callers set it.
    /// </summary>
    protected override bool IsTurnTimeDecrement
    {
        get { return false; }
        set{}
    }


    protected override bool CompulsionTurnEnd()
    {
        //呼ばれることは無い
        return false;
    }

    protected override void UpdateTimerPosition(float timeDifference, bool isShowingAlert)
    {
    }
}
