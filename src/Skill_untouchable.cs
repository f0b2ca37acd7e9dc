/*
 * Supplies the untouchable hooks to AbilityGivingSkillBase: GainType names the ability, and Give,
 * Deprive and ForceDeprive each forward to the matching call on the target's SkillApplyInformation
 * and return its effect.
 */
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象を相手のスキルで選べないようにする。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_untouchable : AbilityGivingSkillBase
{
    public Skill_untouchable(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    protected override SkillGainType GainType
    {
        get { return SkillGainType.Untouchable; }
    }

    protected override VfxBase Give(SkillApplyInformation info)
    {
        return info.GiveUntouchable();
    }

    protected override VfxBase Deprive(SkillApplyInformation info)
    {
        return info.DepriveUntouchable();
    }

    protected override VfxBase ForceDeprive(SkillApplyInformation info)
    {
        return info.ForceDepriveUntouchable();
    }
}
