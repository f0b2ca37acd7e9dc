/*
 * Supplies the killer hooks to AbilityGivingSkillBase: GainType names the ability, and Give,
 * Deprive and ForceDeprive each forward to the matching killer call on the target's
 * SkillApplyInformation and return its effect.
 */
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象にキラー(攻撃したユニットを破壊する)を付与する。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_killer : AbilityGivingSkillBase
{
    public Skill_killer(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    protected override SkillGainType GainType
    {
        get { return SkillGainType.Killer; }
    }

    protected override VfxBase Give(SkillApplyInformation info)
    {
        return info.GiveKiller();
    }

    protected override VfxBase Deprive(SkillApplyInformation info)
    {
        return info.DepriveKiller();
    }

    protected override VfxBase ForceDeprive(SkillApplyInformation info)
    {
        return info.ForceDepriveKiller();
    }
}
