/*
 * Narrows a sequence of battle cards to those meeting each implementer's condition for a skill
 * option.
 */
using System.Collections.Generic;
using Wizard.Battle;

/// <summary>
/// カードを条件で絞るフィルター
/// </summary>
public interface ISkillCardFilter
{
    IEnumerable<IReadOnlyBattleCardInfo> Filtering(IEnumerable<IReadOnlyBattleCardInfo> cards, SkillOptionValue option);
}
