/*
 * Supplies the indestructible hooks to AbilityGivingSkillBase: GainType names the ability, and
 * Give, Deprive and ForceDeprive each forward to the matching indestructible call on the target's
 * SkillApplyInformation and return its effect.
 */
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象に破壊されない能力を付与する。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_indestructible : AbilityGivingSkillBase
{
    public Skill_indestructible(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    protected override SkillGainType GainType
    {
        get { return SkillGainType.Indestructible; }
    }

    protected override VfxBase Give(SkillApplyInformation info)
    {
        return info.GiveIndestructible();
    }

    protected override VfxBase Deprive(SkillApplyInformation info)
    {
        return info.DepriveIndestructible();
    }

    protected override VfxBase ForceDeprive(SkillApplyInformation info)
    {
        return info.ForceDepriveIndestructible();
    }
}
