/*
 * Adds the add option to each target's cost, clamped at 0, and recomputes the hand cost. It
 * records the change actually made, and Restore subtracts that amount. The recalculation vfx play
 * in parallel, registered as the main vfx after the empty skill effect.
 */
using System;
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象のコストをaddオプションの分だけ変える(0未満にはならない)。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_cost_change : RestoringSkillBase
{
    public Skill_cost_change(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var add = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.add, 0);
        var vfx = ParallelVfxPlayer.Create();
        foreach (var target in parameter.targetCards.ToList())
        {
            var before = target.Cost;
            // Cost 2 with add -3 becomes 0 and records -2, so Restore brings it back to 2.
            target.Cost = Math.Max(0, before + add);
            vfx.Register(target.CalcHandCost(true));
            // 戻す時のため実際に変えた量を覚えておく
            Record(target, target.Cost - before);
        }
        var vfx2 = VfxWithLoadingSequential.Create();
        vfx2.RegisterVfxWithLoading(CreateSkillEffect(SkillPrm.resourceMgr, parameter.targetCards));
        vfx2.RegisterToMainVfx(vfx);
        return vfx2;
    }

    protected override VfxBase Restore(BuffInfoContainer container, SkillProcessor skillProcessor, bool isLose)
    {
        var card = container._targetCard;
        // Clamps again: if the cost is 1 when a change of +3 is undone, it becomes 0, not -2.
        card.Cost = Math.Max(0, card.Cost - container._intValue);
        return card.CalcHandCost(true);
    }
}
