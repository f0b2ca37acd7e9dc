/*
 * Copies the processor's LastTargetCards into a new list; the skill is not consulted.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 直前に発動したスキルの対象
/// </summary>
public class SkillTargetLastTargetFilter : SkillTargetFilterBase
{
    public override IEnumerable<BattleCardBase> Filtering(SkillBase skill, SkillProcessor skillProcessor)
    {
        return skillProcessor.LastTargetCards.ToList();
    }
}
