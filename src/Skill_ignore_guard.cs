/*
 * Supplies the ignore-guard hooks to AbilityGivingSkillBase: GainType names the ability, and Give,
 * Deprive and ForceDeprive each forward to the matching call on the target's SkillApplyInformation
 * and return its effect.
 */
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象に守護を無視して攻撃する能力を付与する。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_ignore_guard : AbilityGivingSkillBase
{
    public Skill_ignore_guard(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    protected override SkillGainType GainType
    {
        get { return SkillGainType.IgnoreGuard; }
    }

    protected override VfxBase Give(SkillApplyInformation info)
    {
        return info.GiveIgnoreGuard();
    }

    protected override VfxBase Deprive(SkillApplyInformation info)
    {
        return info.DepriveIgnoreGuard();
    }

    protected override VfxBase ForceDeprive(SkillApplyInformation info)
    {
        return info.ForceDepriveIgnoreGuard();
    }
}
