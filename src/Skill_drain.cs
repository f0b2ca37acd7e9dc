/*
 * Supplies the drain hooks to AbilityGivingSkillBase: GainType names the ability, and Give,
 * Deprive and ForceDeprive each forward to the matching drain call on the target's
 * SkillApplyInformation and return the effect that call produces.
 */
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象にドレイン(与えたダメージ分、自分のリーダーを回復する)を付与する。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_drain : AbilityGivingSkillBase
{
    public Skill_drain(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    protected override SkillGainType GainType
    {
        get { return SkillGainType.Drain; }
    }

    protected override VfxBase Give(SkillApplyInformation info)
    {
        return info.GiveDrain();
    }

    protected override VfxBase Deprive(SkillApplyInformation info)
    {
        return info.DepriveDrain();
    }

    protected override VfxBase ForceDeprive(SkillApplyInformation info)
    {
        return info.ForceDepriveDrain();
    }
}
