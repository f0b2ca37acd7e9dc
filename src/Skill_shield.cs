/*
 * Gives each target a shield of the type option, records the type per target so Restore can take
 * back the same shield, and logs the gain once for all targets.
 */
using System.Linq;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象にダメージを防ぐシールドを付与する。typeオプション(all/skill/spell/attack、既定all)で防ぐものを決める。
/// Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_shield : RestoringSkillBase
{
    public Skill_shield(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        // Any value, not only the four named ones, is passed to GiveShield as it stands.
        var type = OptionValue.GetString(SkillFilterCreator.ContentKeyword.type, "all");
        var vfx = ParallelVfxPlayer.Create();
        foreach (var target in parameter.targetCards)
        {
            vfx.Register(target.SkillApplyInformation.GiveShield(type));
            // 戻す時に同じtypeを外すため覚えておく
            Record(target, stringValue: type);
        }

        // The log is written only when there is at least one target.
        if (IsBattleLog && parameter.targetCards.Count() > 0)
        {
            BattleLogManager.GetInstance().AddLogSkillGain(parameter.targetCards.ToList(), this, GetGainType(type), 0);
        }

        var vfx2 = VfxWithLoadingSequential.Create();
        vfx2.RegisterVfxWithLoading(CreateSkillEffect(SkillPrm.resourceMgr, parameter.targetCards));
        vfx2.RegisterToMainVfx(vfx);
        return vfx2;
    }

    /// <summary>
    /// Restore uses the recorded type, so a shield of "spell" is removed as "spell" even if the
    /// option changes.
    /// </summary>
    protected override VfxBase Restore(BuffInfoContainer container, SkillProcessor skillProcessor, bool isLose)
    {
        var info = container._targetCard.SkillApplyInformation;
        // isLose picks the forced removal, used when the target loses its skills; otherwise the
        // normal removal runs.
        return isLose ? info.ForceDepriveShield(container._stringValue) : info.DepriveShield(container._stringValue);
    }

    /// <summary>
    /// Maps the type to its log category; "all" and any unknown text both become ShieldAll.
    /// </summary>
    static SkillGainType GetGainType(string type)
    {
        switch (type)
        {
            case "skill": return SkillGainType.ShieldSkill;
            case "spell": return SkillGainType.ShieldSpell;
            case "attack": return SkillGainType.ShieldAttack;
            default: return SkillGainType.ShieldAll;
        }
    }
}
