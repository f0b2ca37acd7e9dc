/*
 * Network white ritual stack skill that, after the base Start, has the network manager record the
 * player's in-play white ritual stack.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;
using Wizard.Battle.Ability;

public class NetworkSkill_stack_white_ritual : Skill_stack_white_ritual
{
    public NetworkSkill_stack_white_ritual(SkillParameter skillPrm, string option) : base(skillPrm, option) { }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        // Recording follows the base run, so it reflects the state the base leaves.
        VfxWithLoading vfx = base.Start(parameter);
        // プレイヤーの白儀式スタック数を記憶する
        ((NetworkBattleManagerBase)SkillPrm.selfBattlePlayer.BattleMgr).RegisterInplayWhiteRitualStack(SkillPrm.selfBattlePlayer);
        
        return vfx;
    }
}
