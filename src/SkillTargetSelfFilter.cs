/*
 * Returns a new one-card list holding the skill's owner card, wherever that card is.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// スキルを持つカード自身
/// </summary>
public class SkillTargetSelfFilter : SkillTargetFilterBase
{
    public override IEnumerable<BattleCardBase> Filtering(SkillBase skill, SkillProcessor skillProcessor)
    {
        return new List<BattleCardBase> { skill.SkillPrm.ownerCard };
    }
}
