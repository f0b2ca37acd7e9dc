/*
 * Filters cards by destruction state, attack history, numeric counters and a user-level condition.
 * The boolean filters treat their constructor text as true only when it is exactly "true". The
 * numeric filters hold a threshold and a comparison delegate, which SkillCompareFuncCreator.Create
 * builds once from the operator text and a counter selector. During Filtering, the delegate
 * receives each card's counter value, the threshold, the card itself and the whole input sequence.
 * The chant count filter resolves its threshold through the option value on every call, while the
 * other numeric filters fix it at construction.
 */
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle;

/// <summary>
/// 厳密な破壊
/// バニッシュ破壊であり、呪い破壊でないもので判定する
/// </summary>
public class SkillParameterStrictDestroyFilter : ISkillCardFilter
{
    bool isDestroy;

    public SkillParameterStrictDestroyFilter(string value)
    {
        // The comparison is case-sensitive, so "True" or "1" both give false, and a false flag
        // keeps the cards that are not strictly destroyed.
        isDestroy = value == "true" ? true : false;
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(card => IsStrictDestroy(card) == isDestroy);
    }

    /// <summary>
    /// A card counts as strictly destroyed only when it is dead, is not a banish destroy, did not
    /// leave by get on, and has no metamorphose card. Example: a dead card with BanishDestroy set
    /// returns false here, so it passes only when isDestroy is false.
    /// </summary>
    bool IsStrictDestroy(IReadOnlyBattleCardInfo card)
    {
        return card.IsDead && 
                   !card.DeathTypeInfo.BanishDestroy &&
                   !card.DeathTypeInfo.LeaveByGetOn &&
                   card.MetamorphoseCard == null;
    }
}

/// <summary>
/// 前ターンの攻撃されたフラグ
/// </summary>
public class SkillParameterPreviousTurnAttackedFilter : ISkillCardFilter
{
    bool isAttacked;

    public SkillParameterPreviousTurnAttackedFilter(string value)
    {
        isAttacked = value == "true" ? true : false;
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        // Cards that are not BattleCardBase are dropped for either flag value, because the type
        // test must pass before the flag is compared.
        return cards.Where(c => (c is BattleCardBase) && (c as BattleCardBase).IsPreviousTurnAttacked == isAttacked);
    }
}

/// <summary>
/// チャント回数
/// </summary>
public class SkillParameterChantCountFilter : SkillCardFilterBase
{
    readonly System.Func<int, int, IReadOnlyBattleCardInfo, IEnumerable<IReadOnlyBattleCardInfo>, bool> _compareFunc;

    public SkillParameterChantCountFilter(string parameterText, string op) : base(parameterText, op)
    {
        _compareFunc = SkillCompareFuncCreator.Create(op, SkillCompareFuncCreator.ChantCount);
    }

    public override IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        // The threshold comes from the parameter text held by the base class and is parsed through
        // the option value on each call. The same filter can therefore give different results for
        // different option values.
        var parameter = option.ParseInt(_parameterText);

        return cards.Where(c => _compareFunc(c.ChantCount, parameter, c, cards));
    }
}

/// <summary>
/// バフされているかどうか
/// </summary>
public class SkillParameterBuffCountFilter : ISkillCardFilter
{
    readonly int parameter;

    readonly System.Func<int, int, IReadOnlyBattleCardInfo, IEnumerable<IReadOnlyBattleCardInfo>, bool> _compareFunc;

    string _optionText = "";

    public SkillParameterBuffCountFilter(int parameter, string op)
    {
        this.parameter = parameter;

        _compareFunc = SkillCompareFuncCreator.Create(op, SkillCompareFuncCreator.BuffCount);
        // The operator and threshold are stored only so they can be read back through GetParameter
        // and GetOptionText; filtering itself uses the delegate.
        _optionText = op;
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(c => _compareFunc(c.SkillApplyInformation.BuffCount, parameter, c, cards));
    }


    public int GetParameter()
    {
        return parameter;
    }

    public string GetOptionText()
    {
        return _optionText;
    }
}

/// <summary>
/// バフされている継続ターン
/// </summary>
public class SkillParameterBuffLifeCountFilter : ISkillCardFilter
{
    readonly int parameter;
    readonly System.Func<int, int, IReadOnlyBattleCardInfo, IEnumerable<IReadOnlyBattleCardInfo>, bool> _compareFunc;

    string _optionText = "";

    public SkillParameterBuffLifeCountFilter(int parameter, string op)
    {
        this.parameter = parameter;

        _compareFunc = SkillCompareFuncCreator.Create(op, SkillCompareFuncCreator.BuffLifeCount);
        _optionText = op;
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(c => _compareFunc(c.SkillApplyInformation.BuffLifeCount, parameter, c, cards));
    }

    public int GetParameter()
    {
        return parameter;
    }

    public string GetOptionText()
    {
        return _optionText;
    }
}

public class SkillParameterAttackCountFilter : ISkillCardFilter
{
    readonly int parameter;
    readonly bool IsPreAction = false;
    readonly System.Func<int, int, IReadOnlyBattleCardInfo, IEnumerable<IReadOnlyBattleCardInfo>, bool> _compareFunc;

    public SkillParameterAttackCountFilter(string value, string op)
    {
        // The literal "pre_action" switches to a mode that ignores op and the threshold and leaves
        // _compareFunc unset. Any other value must parse as an int, or int.Parse throws while the
        // filter is being built.
        if (value == "pre_action")
        {
            IsPreAction = true;
        }
        else
        {
            parameter = int.Parse(value);
            _compareFunc = SkillCompareFuncCreator.Create(op, SkillCompareFuncCreator.AttackableCount);
        }
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        if (!IsPreAction)
        {
            return cards.Where(c => _compareFunc(c.AttackableCount, parameter, c, cards));
        }
        else
        {
            // Example: AttackableCount 1 against MaxAttackableCount 2 passes, while 2 against 2
            // does not.
            return cards.Where(c => c.AttackableCount < c.MaxAttackableCount);
        }
    }
}

public class SkillParameterMaxAttackCountFilter : ISkillCardFilter
{
    readonly int parameter;
    readonly System.Func<int, int, IReadOnlyBattleCardInfo, IEnumerable<IReadOnlyBattleCardInfo>, bool> _compareFunc;

    public SkillParameterMaxAttackCountFilter(string value, string op)
    {
        // There is no fallback here, so a non-numeric value throws FormatException when the filter
        // is constructed.
        parameter = int.Parse(value);
        _compareFunc = SkillCompareFuncCreator.Create(op, SkillCompareFuncCreator.MaxAttackableCount);
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(c => _compareFunc(c.MaxAttackableCount, parameter, c, cards));
    }
}

public class SkillParameterLastLifeFilter : ISkillCardFilter
{
    readonly int parameter;
    readonly System.Func<int, int, IReadOnlyBattleCardInfo, IEnumerable<IReadOnlyBattleCardInfo>, bool> _compareFunc;
    string _optionText = "";

    public SkillParameterLastLifeFilter(int parameter, string op)
    {
        this.parameter = parameter;

        _compareFunc = SkillCompareFuncCreator.Create(op, SkillCompareFuncCreator.LastLife);
        _optionText = op;
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        // The life value comes from calling GetLastLife on each card as the query is enumerated,
        // not from a value stored in the filter.
        return cards.Where(c => _compareFunc(c.SkillApplyInformation.GetLastLife(), parameter, c, cards));
    }

    public int GetParameter()
    {
        return parameter;
    }

    public string GetOptionText()
    {
        return _optionText;
    }
}

public class SkillParameterChangeMaxLifeCountFilter : ISkillCardFilter
{
    readonly int _parameter;
    readonly System.Func<int, int, IReadOnlyBattleCardInfo, IEnumerable<IReadOnlyBattleCardInfo>, bool> _compareFunc;

    public SkillParameterChangeMaxLifeCountFilter(int parameter, string op)
    {
        this._parameter = parameter;
        _compareFunc = SkillCompareFuncCreator.Create(op, SkillCompareFuncCreator.ChangeMaxLifeCount);
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        return cards.Where(c => _compareFunc(c.SkillApplyInformation.GetChangeMaxLifeCount(), _parameter, c, cards));
    }
}

public class SkillParameterIsChaosFilter : ISkillCardFilter
{
    bool _isChaos;

    NetworkUserInfoData _userInfo;

    public SkillParameterIsChaosFilter(string value)
    {
        _isChaos = value == "true" ? true : false;

        // User info is captured once here, and every later Filtering call reads the chaos id from
        // this same object.
        _userInfo = GameMgr.GetIns().GetNetworkUserInfoData();
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        // The result is all-or-nothing and no individual card is inspected. Example: value "true"
        // with a chaos id of 5 returns the input unchanged, while an id of -1 returns an empty
        // list; value "false" reverses both cases.
        if (_isChaos && _userInfo.GetSelfChaosId() != -1 || !_isChaos && _userInfo.GetSelfChaosId() == -1)
        {
            return cards;
        }
        return new List<IReadOnlyBattleCardInfo>();
    }
}

public class SkillParameterRarityFilter : ISkillCardFilter
{
    readonly int _parameter;
    readonly System.Func<int, int, IReadOnlyBattleCardInfo, IEnumerable<IReadOnlyBattleCardInfo>, bool> _compareFunc;

    public SkillParameterRarityFilter(int parameter, string op)
    {
        this._parameter = parameter;
        _compareFunc = SkillCompareFuncCreator.Create(op, SkillCompareFuncCreator.Rarity);
    }

    public IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option)
    {
        // Rarity is read from BaseParameter, not from SkillApplyInformation as the buff and life
        // filters do.
        return cards.Where(c => _compareFunc(c.BaseParameter.Rarity, _parameter, c, cards));
    }
}
