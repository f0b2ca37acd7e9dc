/*
 * For each target, adds a NotConsumeEpModifierInfo whose filter accepts units of that target's
 * player. The target's record is mapped to the new info, so Restore can remove exactly that entry.
 */
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象が場にいる間、対象と同じ側のユニットがEPを使わずに進化できるようにする。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_consume_ep_modifier : RestoringSkillBase
{
    /// <summary>
    /// One entry per record; Restore removes both the info and its entry.
    /// </summary>
    readonly Dictionary<BuffInfoContainer, NotConsumeEpModifierInfo> _infos = new Dictionary<BuffInfoContainer, NotConsumeEpModifierInfo>();

    public Skill_consume_ep_modifier(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        foreach (var target in parameter.targetCards.ToList())
        {
            // The player is read once here and captured by the filter, so the filter stays bound
            // to it.
            var side = target.SelfBattlePlayer;
            var info = new NotConsumeEpModifierInfo { Filter = c => c.IsUnit && c.SelfBattlePlayer == side };
            target.SkillApplyInformation.NotConsumeEpModifierInfoList.Add(info);
            _infos[Record(target)] = info;
        }

        if (IsBattleLog && parameter.targetCards.Count() > 0)
        {
            BattleLogManager.GetInstance().AddLogSkillGain(parameter.targetCards.ToList(), this, SkillGainType.DontConsumeEp, 0);
        }
        return NullVfxWithLoading.GetInstance();
    }

    protected override VfxBase Restore(BuffInfoContainer container, SkillProcessor skillProcessor, bool isLose)
    {
        // Each container can be restored once; a second call finds no entry, and the indexer
        // throws KeyNotFoundException.
        container._targetCard.SkillApplyInformation.NotConsumeEpModifierInfoList.Remove(_infos[container]);
        _infos.Remove(container);
        return NullVfx.GetInstance();
    }
}
