using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象が場にいる間、対象と同じ側のユニットがEPを使わずに進化できるようにする。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_consume_ep_modifier : SkillBase
{
    readonly Dictionary<BuffInfoContainer, NotConsumeEpModifierInfo> _infos = new Dictionary<BuffInfoContainer, NotConsumeEpModifierInfo>();

    public Skill_consume_ep_modifier(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        foreach (var target in parameter.targetCards.ToList())
        {
            var side = target.SelfBattlePlayer;
            var info = new NotConsumeEpModifierInfo { Filter = c => c.IsUnit && c.SelfBattlePlayer == side };
            target.SkillApplyInformation.NotConsumeEpModifierInfoList.Add(info);

            var buffInfo = AddBuffInfoIfNeeded(target);
            var container = new BuffInfoContainer(target, buffInfo);
            buffInfoContainer.Add(container);
            _infos[container] = info;
            SetOnLoseEvent(target, buffInfo, container);
        }

        if (IsBattleLog && parameter.targetCards.Count() > 0)
        {
            BattleLogManager.GetInstance().AddLogSkillGain(parameter.targetCards.ToList(), this, SkillGainType.DontConsumeEp, 0);
        }
        return NullVfxWithLoading.GetInstance();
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

    void Restore(BuffInfoContainer container)
    {
        container._targetCard.SkillApplyInformation.NotConsumeEpModifierInfoList.Remove(_infos[container]);
        container._targetCard.RemoveBuffInfo(container._buffInfo);
        _infos.Remove(container);
    }
}
