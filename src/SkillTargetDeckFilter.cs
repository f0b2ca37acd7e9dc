/*
 * Copies the owning player's deck into a new list, so later changes to the deck do not alter the
 * result.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 自分の山札
/// </summary>
public class SkillTargetDeckFilter : SkillTargetFilterBase
{
    public override IEnumerable<BattleCardBase> Filtering(SkillBase skill, SkillProcessor skillProcessor)
    {
        return skill.SkillPrm.selfBattlePlayer.DeckCardList.ToList();
    }
}
