/*
 * Adds the add option to the PP of each target card's player.
 */
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象のプレイヤーのPPを増減する(addオプション)
/// </summary>
public class Skill_pp_modifier : SkillBase
{
    public Skill_pp_modifier(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var add = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.add, 0);
        foreach (var target in parameter.targetCards)
        {
            // The amount is applied once per target card, so two targets of the same player change
            // that player's PP twice.
            target.SelfBattlePlayer.Pp += add;
        }
        return NullVfxWithLoading.GetInstance();
    }
}
