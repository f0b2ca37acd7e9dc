/*
 * Copies the owning player's hand into a new list, leaving out the card that owns the skill.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 自分以外の自分の手札
/// </summary>
public class SkillTargetHandOtherSelfFilter : SkillTargetFilterBase
{
    public override IEnumerable<BattleCardBase> Filtering(SkillBase skill, SkillProcessor skillProcessor)
    {
        return skill.SkillPrm.selfBattlePlayer.HandCardList.Where(c => c != skill.SkillPrm.ownerCard).ToList();
    }
}
