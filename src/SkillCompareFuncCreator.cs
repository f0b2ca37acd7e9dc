/*
 * Builds the comparison that a numeric card filter applies to each card. The static readers each
 * pull one number from a card. Create turns an operator string into a predicate over that value,
 * the parsed parameter, the card and the whole candidate set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle;

/// <summary>
/// フィルターの比較関数を作る。(カードの値, パラメーター, カード, 全カード) → 残すか
/// </summary>
public static class SkillCompareFuncCreator
{
    /// <summary>
    /// Readers to pass to Create as valueOf; max and min use them to rescan every card.
    /// </summary>
    public static readonly Func<IReadOnlyBattleCardInfo, int> ChantCount = c => c.ChantCount;
    public static readonly Func<IReadOnlyBattleCardInfo, int> BuffCount = c => c.SkillApplyInformation.BuffCount;
    public static readonly Func<IReadOnlyBattleCardInfo, int> BuffLifeCount = c => c.SkillApplyInformation.BuffLifeCount;
    public static readonly Func<IReadOnlyBattleCardInfo, int> AttackableCount = c => c.AttackableCount;
    public static readonly Func<IReadOnlyBattleCardInfo, int> MaxAttackableCount = c => c.MaxAttackableCount;
    public static readonly Func<IReadOnlyBattleCardInfo, int> LastLife = c => c.SkillApplyInformation.GetLastLife();
    public static readonly Func<IReadOnlyBattleCardInfo, int> ChangeMaxLifeCount = c => c.SkillApplyInformation.GetChangeMaxLifeCount();
    public static readonly Func<IReadOnlyBattleCardInfo, int> Rarity = c => c.BaseParameter.Rarity;

    /// <summary>
    /// "=", "!=", "&gt;", "&gt;=", "&lt;", "&lt;=" はパラメーターと比べる。
    /// "max"/"min" は全カードの中で一番大きい/小さい値のカードを残す(valueOfで全カードの値を読む)
    /// </summary>
    public static Func<int, int, IReadOnlyBattleCardInfo, IEnumerable<IReadOnlyBattleCardInfo>, bool> Create(string op, Func<IReadOnlyBattleCardInfo, int> valueOf)
    {
        switch (op)
        {
            case "=": return (value, parameter, card, cards) => value == parameter;
            case "!=": return (value, parameter, card, cards) => value != parameter;
            case ">": return (value, parameter, card, cards) => value > parameter;
            case ">=": return (value, parameter, card, cards) => value >= parameter;
            case "<": return (value, parameter, card, cards) => value < parameter;
            case "<=": return (value, parameter, card, cards) => value <= parameter;
            // The parameter is ignored, and ties all pass: rarities 1, 3 and 3 keep both cards
            // with 3. The whole set is rescanned for each card tested.
            case "max": return (value, parameter, card, cards) => value == cards.Max(valueOf);
            case "min": return (value, parameter, card, cards) => value == cards.Min(valueOf);
            // An unknown operator rejects every card instead of throwing.
            default: return (value, parameter, card, cards) => false;
        }
    }
}
