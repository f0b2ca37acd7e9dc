/*
 * Picks items without replacement using the battle's StableRandom. Each pick is removed from a
 * copy of the candidates, so the caller's list is unchanged.
 */
using System.Collections.Generic;

/// <summary>
/// 候補からバトルの乱数で選ぶ
/// </summary>
public static class SkillRandomSelectFilter
{
    /// <summary>
    /// 候補からcount個を重複無しで選ぶ(候補が足りなければ全部)
    /// </summary>
    public static List<T> Filtering<T>(int count, List<T> candidates, BattleManagerBase battleMgr)
    {
        var rest = new List<T>(candidates);
        var selected = new List<T>();
        // A count of zero or less returns an empty list.
        while (selected.Count < count && rest.Count > 0)
        {
            var index = battleMgr.StableRandom(rest.Count);
            selected.Add(rest[index]);
            rest.RemoveAt(index);
        }
        return selected;
    }
}
