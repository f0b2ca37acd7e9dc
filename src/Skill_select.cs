/*
 * Stores the targets as the skill processor's chosen cards.
 */
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// セレクト: 対象を選ばれたカードにする。後のスキルはchosen_cardsでそれを対象にする
/// </summary>
public class Skill_select : SkillBase
{
    public Skill_select(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        // A new list replaces any earlier selection; an empty target set leaves it empty.
        parameter.skillProcessor.ChosenCards = parameter.targetCards.ToList();
        return NullVfxWithLoading.GetInstance();
    }
}
