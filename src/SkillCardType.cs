/*
 * Card-type filters: each class implements ISkillCardFilter by returning a Where query over the
 * input cards. The query keeps cards that match one type flag, or either of two flags, and never
 * reads the option argument. No class has fields, so one instance can be reused for any number of
 * calls. The query is lazy: the card flags are read when the caller enumerates the result, not
 * when Filtering is called.
 */
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle;

/// <summary>
/// ユニットフィルター
/// </summary>
public class SkillUnitFilter : ISkillCardFilter
{
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(IsUnit);
    }

    /// <summary>
    /// Public and static, so a single card can be tested without a filter instance; Filtering
    /// passes it in as a method group.
    /// </summary>
    public static bool IsUnit(IReadOnlyBattleCardInfo card)
    {
        return card.IsUnit;
    }
}

/// <summary>
/// クラスフィルター
/// クラスであれば判定する
/// </summary>
public class SkillClassFilter : ISkillCardFilter
{
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(c => c.IsClass);
    }
}

/// <summary>
/// フィールドフィルター
/// </summary>
public class SkillFieldFilter : ISkillCardFilter
{
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(c => c.IsField);
    }
}

/// <summary>
/// チャントフィールドフィルター
/// </summary>
public class SkillChantFieldFilter : ISkillCardFilter
{
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(c => c.IsChantField);
    }
}

/// <summary>
/// チャント以外のフィールドフィルター
/// </summary>
public class SkillNotChantFieldFilter : ISkillCardFilter
{
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        // Both conditions must hold, so a card with IsChantField set but IsField clear is dropped
        // as well.
        return cards.Where(c => c.IsField && !c.IsChantField);
    }
}

/// <summary>
/// スペルフィルター
/// スペルであれば判定
/// </summary>
public class SkillSpellFilter : ISkillCardFilter
{
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(c => c.IsSpell);
    }
}


/// <summary>
/// ユニットとクラスフィルター
/// </summary>
public class SkillUnitAndClassFilter : ISkillCardFilter
{
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        // This is a union, not an intersection: a card passes when either flag is true, and a card
        // with both flags is still yielded only once.
        return cards.Where(c => c.IsUnit || c.IsClass);
    }
}

/// <summary>
/// ユニット＆フィールドフィルター
/// </summary>
public class SkillUnitAndAllFieldFilter : ISkillCardFilter
{
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(c => c.IsUnit || c.IsField);
    }
}


/// <summary>
/// スペル＆フィールドフィルター
/// </summary>
public class SkillSpellAndFieldFilter : ISkillCardFilter
{
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(c => c.IsSpell || c.IsField);
    }
}

/// <summary>
/// ユニット＆チャントフィールドフィルター
/// </summary>
public class SkillUnitAndChantFieldFilter : ISkillCardFilter
{
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(c => c.IsUnit || c.IsChantField);
    }
}


/// <summary>
/// ユニットとチャント以外のフィールドフィルター
/// </summary>
public class SkillUnitAndNotChantField : ISkillCardFilter
{
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        // Unit OR (field AND NOT chant field), so a unit that is also a chant field still passes
        // through IsUnit.
        return cards.Where(c => c.IsUnit || (c.IsField && !c.IsChantField));
    }
}
