/*
 * Supplies the sneak hooks to AbilityGivingSkillBase: GainType names the ability, and Give,
 * Deprive and ForceDeprive each forward to the matching sneak call on the target's
 * SkillApplyInformation and return its effect.
 */
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象に潜伏を付与する。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_sneak : AbilityGivingSkillBase
{
    public Skill_sneak(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    protected override SkillGainType GainType
    {
        get { return SkillGainType.Sneak; }
    }

    protected override VfxBase Give(SkillApplyInformation info)
    {
        return info.GiveSneak();
    }

    protected override VfxBase Deprive(SkillApplyInformation info)
    {
        return info.DepriveSneak();
    }

    protected override VfxBase ForceDeprive(SkillApplyInformation info)
    {
        return info.ForceDepriveSneak();
    }
}
