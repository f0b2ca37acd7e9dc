/*
 * Subclasses return the cards a skill acts on, given the skill and its processor.
 */
using System.Collections.Generic;

/// <summary>
/// スキルの対象を選ぶフィルターの基底
/// </summary>
public abstract class SkillTargetFilterBase
{
    public abstract IEnumerable<BattleCardBase> Filtering(SkillBase skill, SkillProcessor skillProcessor);
}
