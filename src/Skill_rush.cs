using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象に突進(出たターンにユニットを攻撃できる)を付与する。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_rush : AbilityGivingSkillBase
{
    public Skill_rush(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    protected override SkillGainType GainType
    {
        get { return SkillGainType.Rush; }
    }

    protected override VfxBase Give(SkillApplyInformation info)
    {
        return info.GiveRush();
    }

    protected override VfxBase Deprive(SkillApplyInformation info)
    {
        return info.DepriveRush();
    }

    /// <summary>
    /// Kept apart from Deprive, like shield, whose skill-loss path calls the forced variant.
    /// </summary>
    protected override VfxBase ForceDeprive(SkillApplyInformation info)
    {
        return info.ForceDepriveRush();
    }
}
