/*
 * Supplies the guard hooks to AbilityGivingSkillBase: GainType names the ability, and Give,
 * Deprive and ForceDeprive each forward to the matching guard call on the target's
 * SkillApplyInformation and return its effect.
 */
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象に守護(相手のユニットはこのカードから攻撃しなければならない)を付与する。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_guard : AbilityGivingSkillBase
{
    public Skill_guard(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    protected override SkillGainType GainType
    {
        get { return SkillGainType.Guard; }
    }

    protected override VfxBase Give(SkillApplyInformation info)
    {
        return info.GiveGuard();
    }

    protected override VfxBase Deprive(SkillApplyInformation info)
    {
        return info.DepriveGuard();
    }

    protected override VfxBase ForceDeprive(SkillApplyInformation info)
    {
        return info.ForceDepriveGuard();
    }
}
