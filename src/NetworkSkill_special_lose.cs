/*
 * Network special-lose skill that, during battle recovery, stores the effect of the base Start in
 * the manager's _specialWinVfx field.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 特殊負スキル
/// </summary>
public class NetworkSkill_special_lose : Skill_special_lose
{
    public NetworkSkill_special_lose(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
    public override VfxWithLoading Start(CallParameter parameter)
    {
        // The base runs first, and its effect is returned unchanged whether or not it is stored.
        VfxWithLoading return_vfx = base.Start(parameter);

        // バトル復帰中であればvfxを記録しておき、何かしらの敗北演出が走った際に最後に走らせるようにする
        if (BattleManagerBase.GetIns().IsRecovery)
        {
            ((NetworkBattleManagerBase)BattleManagerBase.GetIns())._specialWinVfx = return_vfx;
        }

        return return_vfx;
    }
}
