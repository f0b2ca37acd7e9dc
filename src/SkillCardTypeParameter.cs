/*
 * Filters cards by a boolean state or ability of each card, with the condition fixed when the
 * filter is constructed. The evolution, inplay and reanimate filters take a bool and keep the
 * cards whose flag equals it. The ability filters take an operator string: "=" keeps cards that
 * have the ability, "!=" keeps cards that lack it, and any other string yields nothing. Spell
 * charge is read from the card's HasSpellCharge, while the other abilities are read from
 * SkillApplyInformation. The white ritual filter takes no parameter, and none of these filters
 * read the option argument.
 */
using Wizard.Battle;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 進化しているかどうか
/// </summary>
public class SkillEvolutionCardFilter : ISkillCardFilter
{
    public readonly bool _isEvolution;

    public SkillEvolutionCardFilter(bool isEvolution)
    {
        this._isEvolution = isEvolution;
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        // The test is strict equality, so false keeps only cards whose IsEvolution is false rather
        // than all cards.
        return cards.Where(c => c.IsEvolution == _isEvolution);
    }
}

/// <summary>
/// インプレイされているカードかどうか
/// </summary>
public class SkillConditionIsInplayCardFilter : ISkillCardFilter
{
    protected readonly bool _isInplay;

    public SkillConditionIsInplayCardFilter(bool isInplay)
    {
        this._isInplay = isInplay;
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        // As with evolution, passing false keeps only the cards that are not in play; it does not
        // disable the filter.
        return cards.Where(c => c.IsInplay == _isInplay);
    }
}

/// <summary>
/// リアニメートされたカードかどうか
/// </summary>
public class SkillConditionIsReanimateCardFilter : ISkillCardFilter
{
    protected readonly bool _isReanimate;

    public SkillConditionIsReanimateCardFilter(bool isReanimate)
    {
        this._isReanimate = isReanimate;
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(c => c.IsReanimate == _isReanimate);
    }
}

/// <summary>
/// スペルチャージ
/// </summary>
public class SkillAbilitySpellChargeFilter : ISkillCardFilter
{
    readonly string _parameterOptionText;

    public SkillAbilitySpellChargeFilter(string optionText)
    {
        _parameterOptionText = optionText;
    }

    /// <summary>
    /// This is an iterator method, so the operator check below runs only when the result is first
    /// enumerated. An unsupported operator therefore shows up as an empty sequence rather than as
    /// an error.
    /// </summary>
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        // This initial value is always overwritten by one of the two accepted operators, or the
        // else branch leaves before the value is read.
        bool hasSpellCharge = true;

        if (_parameterOptionText == "=")
        {
            hasSpellCharge = true;
        }
        else if (_parameterOptionText == "!=")
        {
            hasSpellCharge = false;
        }
        else
        {
            // Any operator other than exactly "=" or "!=", including null or "==", ends the
            // sequence with no cards instead of falling back to "=".
            yield break;
        }

        foreach (var b in cards)
        {
            if (b.HasSpellCharge == hasSpellCharge)
            {
                yield return b;
            }
        }
    }

    /// <summary>
    /// Returns the operator text exactly as it was given to the constructor, including a value that
    /// Filtering rejects.
    /// </summary>
    public string GetOptionParameter()
    {
        return _parameterOptionText;
    }
}

/// <summary>
/// スニーク持ち判定
/// </summary>
public class SkillAbilitySneakFilter : ISkillCardFilter
{
    readonly string _parameterText;
    readonly string _parameterOptionText;

    public SkillAbilitySneakFilter(string optionText)
    {
        _parameterOptionText = optionText;
    }

    /// <summary>
    /// Uses the same operator scheme as the spell charge filter; only the flag differs, here
    /// SkillApplyInformation.IsSneak.
    /// </summary>
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        bool hasSneak = true;

        if (_parameterOptionText == "=")
        {
            hasSneak = true;
        }
        else if (_parameterOptionText == "!=")
        {
            hasSneak = false;
        }
        else
        {
            yield break;
        }

        foreach (var b in cards)
        {
            if (b.SkillApplyInformation.IsSneak == hasSneak)
            {
                yield return b;
            }
        }
    }
}

/// <summary>
/// ガード持ち判定
/// </summary>
public class SkillAbilityGuardFilter : ISkillCardFilter
{
    readonly string _parameterOptionText;

    public SkillAbilityGuardFilter(string optionText)
    {
        _parameterOptionText = optionText;
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        bool hasGuard = true;

        if (_parameterOptionText == "=")
        {
            hasGuard = true;
        }
        else if (_parameterOptionText == "!=")
        {
            hasGuard = false;
        }
        else
        {
            yield break;
        }

        foreach (var b in cards)
        {
            if (b.SkillApplyInformation.IsGuard == hasGuard)
            {
                yield return b;
            }
        }
    }
}

/// <summary>
/// キラー判定
/// </summary>
public class SkillAbilityKillerFilter : ISkillCardFilter
{
    readonly string _parameterOptionText;

    public SkillAbilityKillerFilter(string op)
    {
        _parameterOptionText = op;
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        bool hasKiller = true;

        if (_parameterOptionText == "=")
        {
            hasKiller = true;
        }
        else if (_parameterOptionText == "!=")
        {
            hasKiller = false;
        }
        else
        {
            yield break;
        }

        foreach (var b in cards)
        {
            if (b.SkillApplyInformation.IsKiller == hasKiller)
            {
                yield return b;
            }
        }
    }
}

/// <summary>
/// ラッシュ判定
/// </summary>
public class SkillAbilityRushFilter : ISkillCardFilter
{
    readonly string _parameterOptionText;

    public SkillAbilityRushFilter(string op)
    {
        _parameterOptionText = op;
    }

    /// <summary>
    /// Example: with op "!=", hasRush becomes false, so a card whose IsRush is true is skipped and
    /// a card whose IsRush is false is yielded.
    /// </summary>
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        bool hasRush = true;

        if (_parameterOptionText == "=")
        {
            hasRush = true;
        }
        else if (_parameterOptionText == "!=")
        {
            hasRush = false;
        }
        else
        {
            yield break;
        }

        foreach (var b in cards)
        {
            if (b.SkillApplyInformation.IsRush == hasRush)
            {
                yield return b;
            }
        }
    }
}

/// <summary>
/// クイック判定
/// </summary>
public class SkillAbilityQuickFilter : ISkillCardFilter
{
    readonly string _parameterOptionText;

    public SkillAbilityQuickFilter(string op)
    {
        _parameterOptionText = op;
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        bool hasQuick = true;

        if (_parameterOptionText == "=")
        {
            hasQuick = true;
        }
        else if (_parameterOptionText == "!=")
        {
            hasQuick = false;
        }
        else
        {
            yield break;
        }

        foreach (var b in cards)
        {
            if (b.SkillApplyInformation.IsQuick == hasQuick)
            {
                yield return b;
            }
        }
    }
}

/// <summary>
/// ドレイン持ち判定
/// </summary>
public class SkillAbilityDrainFilter : ISkillCardFilter
{
    readonly string _parameterOptionText;

    public SkillAbilityDrainFilter(string op)
    {
        _parameterOptionText = op;
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        bool hasDrain = true;

        if (_parameterOptionText == "=")
        {
            hasDrain = true;
        }
        else if (_parameterOptionText == "!=")
        {
            hasDrain = false;
        }
        else
        {
            yield break;
        }

        foreach (var b in cards)
        {
            if (b.SkillApplyInformation.IsDrain == hasDrain)
            {
                yield return b;
            }
        }
    }
}

/// <summary>
/// 白の儀式
/// </summary>
public class SkillAbilityWhiteRitualFilter : ISkillCardFilter
{
    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        foreach (var b in cards)
        {
            // This filter has no operator or flag: every card for which IsTribe reports
            // WHITE_RITUAL is yielded, in input order.
            if (b.IsTribe(CardBasePrm.TribeType.WHITE_RITUAL))
            {
                yield return b;
            }
        }
    }
}
