/*
 * Network play count change skill that, each time it ends, queues a RegisterPlayCountChange action
 * with the owner's side and the added count on the injected network battle manager.
 */
using System.Collections.Generic;
using UnityEngine;
using Wizard.Battle.View.Vfx;

public class NetworkSkill_play_count_change : Skill_play_count_change
{
    NetworkBattleManagerBase _networkBattleMgr;

    public NetworkSkill_play_count_change(NetworkBattleManagerBase battleManager, SkillParameter skillPrm, string option) : base(skillPrm, option)
    {
        _networkBattleMgr = battleManager;
        // Subscribed in the constructor, so every run of this instance queues one action.
        OnSkillEnd += RegisterPlayCountChange;
    }

    VfxBase RegisterPlayCountChange(SkillBase skill, List<BattleCardBase> cards, SkillConditionCheckerOption checkerOption, SkillProcessor skillProcessor)
    {
        _networkBattleMgr.RegisterActionManager.Add(new RegisterPlayCountChange(SkillPrm.ownerCard.IsPlayer, GetAddCount()));
        // Returns an empty effect because the registration has nothing to show.
        return NullVfx.GetInstance();
    }
}
