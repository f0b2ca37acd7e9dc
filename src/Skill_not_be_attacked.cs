using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象を攻撃されないようにする。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_not_be_attacked : AbilityGivingSkillBase
{
    public Skill_not_be_attacked(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    protected override SkillGainType GainType
    {
        get { return SkillGainType.NotBeAttacked; }
    }

    /// <summary>
    /// Give, Deprive and ForceDeprive must address the same ability, or removal undoes another one.
    /// </summary>
    protected override VfxBase Give(SkillApplyInformation info)
    {
        return info.GiveNotBeAttacked();
    }

    protected override VfxBase Deprive(SkillApplyInformation info)
    {
        return info.DepriveNotBeAttacked();
    }

    protected override VfxBase ForceDeprive(SkillApplyInformation info)
    {
        return info.ForceDepriveNotBeAttacked();
    }
}
