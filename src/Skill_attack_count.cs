/*
 * Sets each target's MaxAttackableCount to the count option, default 2. The old value goes into
 * the record, so Restore can write it back. The gain is logged outside forecasts, and the empty
 * skill effect is returned.
 */
using System.Linq;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象が1ターンに攻撃できる回数をcountオプション(既定2)にする。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_attack_count : RestoringSkillBase
{
    public Skill_attack_count(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        // GetInt is called without isParse, so a non-numeric count falls back to 2.
        var count = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.count, 2);
        foreach (var target in parameter.targetCards.ToList())
        {
            // 戻す時のため元の回数を覚えておく
            Record(target, target.MaxAttackableCount);
            target.MaxAttackableCount = count;
        }

        if (IsBattleLog && parameter.targetCards.Count() > 0)
        {
            BattleLogManager.GetInstance().AddLogSkillGain(parameter.targetCards.ToList(), this, SkillGainType.AttackCount, count);
        }

        var vfx2 = VfxWithLoadingSequential.Create();
        vfx2.RegisterVfxWithLoading(CreateSkillEffect(SkillPrm.resourceMgr, parameter.targetCards));
        return vfx2;
    }

    protected override VfxBase Restore(BuffInfoContainer container, SkillProcessor skillProcessor, bool isLose)
    {
        // Writes the saved value back instead of subtracting: a target at 1 that was set to 3
        // returns to 1.
        container._targetCard.MaxAttackableCount = container._intValue;
        return NullVfx.GetInstance();
    }
}
