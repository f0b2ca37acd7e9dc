using System.Linq;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象が1ターンに攻撃できる回数をcountオプション(既定2)にする。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_attack_count : SkillBase
{
    public Skill_attack_count(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var count = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.count, 2);
        foreach (var target in parameter.targetCards.ToList())
        {
            // 戻す時のため元の回数を覚えておく
            var buffInfo = AddBuffInfoIfNeeded(target);
            var container = new BuffInfoContainer(target, buffInfo, target.MaxAttackableCount);
            target.MaxAttackableCount = count;
            buffInfoContainer.Add(container);
            SetOnLoseEvent(target, buffInfo, container);
        }

        if (IsBattleLog && parameter.targetCards.Count() > 0)
        {
            BattleLogManager.GetInstance().AddLogSkillGain(parameter.targetCards.ToList(), this, SkillGainType.AttackCount, count);
        }

        var vfx2 = VfxWithLoadingSequential.Create();
        vfx2.RegisterVfxWithLoading(CreateSkillEffect(SkillPrm.resourceMgr, parameter.targetCards));
        return vfx2;
    }

    public override VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        base.Stop(skillProcessor);

        foreach (var each in buffInfoContainer)
        {
            Restore(each);
        }
        buffInfoContainer.Clear();
        return NullVfxWithLoading.GetInstance();
    }

    public override void SetOnLoseEvent(BattleCardBase targetCard, BuffInfo buff, BuffInfoContainer container)
    {
        targetCard.OnLoseSkillOneTime += (SkillBase loseSkill, SkillProcessor skillProcessor, BattleCardBase card) => {
            // Stopで戻し済みなら何もしない
            if (buffInfoContainer.Remove(container))
            {
                Restore(container);
            }
            return NullVfx.GetInstance();
        };
    }

    static void Restore(BuffInfoContainer container)
    {
        container._targetCard.MaxAttackableCount = container._intValue;
        container._targetCard.RemoveBuffInfo(container._buffInfo);
    }
}
