/*
 * Ignores the skill and copies the processor's ChosenCards into a new list.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// セレクトで選ばれたカード
/// </summary>
public class SkillTargetChosenCardsFilter : SkillTargetFilterBase
{
    public override IEnumerable<BattleCardBase> Filtering(SkillBase skill, SkillProcessor skillProcessor)
    {
        return skillProcessor.ChosenCards.ToList();
    }
}
