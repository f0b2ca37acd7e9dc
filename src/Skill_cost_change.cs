using System;
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象のコストをaddオプションの分だけ変える(0未満にはならない)。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_cost_change : SkillBase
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
            target.Cost = Math.Max(0, before + add);
            vfx.Register(target.CalcHandCost(true));

            var buffInfo = AddBuffInfoIfNeeded(target);
            // 戻す時のため実際に変えた量を覚えておく
            var container = new BuffInfoContainer(target, buffInfo, target.Cost - before);
            buffInfoContainer.Add(container);
            SetOnLoseEvent(target, buffInfo, container);
        }
        var vfx2 = VfxWithLoadingSequential.Create();
        vfx2.RegisterVfxWithLoading(CreateSkillEffect(SkillPrm.resourceMgr, parameter.targetCards));
        vfx2.RegisterToMainVfx(vfx);
        return vfx2;
    }

    public override VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        base.Stop(skillProcessor);

        var vfx = ParallelVfxPlayer.Create();
        foreach (var each in buffInfoContainer)
        {
            vfx.Register(Restore(each));
        }
        buffInfoContainer.Clear();
        return VfxWithLoading.Create(vfx);
    }

    public override void SetOnLoseEvent(BattleCardBase targetCard, BuffInfo buff, BuffInfoContainer container)
    {
        targetCard.OnLoseSkillOneTime += (SkillBase loseSkill, SkillProcessor skillProcessor, BattleCardBase card) => {
            // Stopで戻し済みなら何もしない
            return buffInfoContainer.Remove(container) ? Restore(container) : NullVfx.GetInstance();
        };
    }

    VfxBase Restore(BuffInfoContainer container)
    {
        var card = container._targetCard;
        card.Cost = Math.Max(0, card.Cost - container._intValue);
        card.RemoveBuffInfo(container._buffInfo);
        return card.CalcHandCost(true);
    }
}
