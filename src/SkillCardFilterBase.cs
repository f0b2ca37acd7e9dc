/*
 * Base for card filters. It stores the parameter and option text given to the constructor and
 * leaves Filtering, which narrows a card sequence using the skill's option values, to subclasses.
 */
using System.Collections.Generic;
using Wizard.Battle;

/// <summary>
/// パラメーター文字列と比較演算子を持つフィルターの基底
/// </summary>
public abstract class SkillCardFilterBase : ISkillCardFilter
{
    protected readonly string _parameterText;
    protected readonly string _optionText;

    protected SkillCardFilterBase(string parameterText, string optionText)
    {
        _parameterText = parameterText;
        _optionText = optionText;
    }

    public abstract IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option);
}
