/*
 * Copies the owning player's hand into a new list, including the skill's own card if it is there.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 自分の手札
/// </summary>
public class SkillTargetHandFilter : SkillTargetFilterBase
{
    public override IEnumerable<BattleCardBase> Filtering(SkillBase skill, SkillProcessor skillProcessor)
    {
        return skill.SkillPrm.selfBattlePlayer.HandCardList.ToList();
    }
}
