/*
 * Start adds the add option to each target player's EP and records the target and amount in
 * buffInfoContainer, and Stop takes exactly those amounts back.
 */
using Wizard.Battle.View.Vfx;

/// <summary>
/// EP全体付与: 対象のプレイヤーのEPを増減する(addオプション)。Stopで戻す
/// </summary>
public class Skill_possess_ep_modifier : SkillBase
{
    public Skill_possess_ep_modifier(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var add = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.add, 0);
        foreach (var target in parameter.targetCards)
        {
            target.SelfBattlePlayer.Ep += add;
            // Storing the amount per target lets Stop undo it even if the option would read
            // differently later; a player targeted twice is added to and later reduced twice.
            buffInfoContainer.Add(new BuffInfoContainer(target, null, add));
        }
        return NullVfxWithLoading.GetInstance();
    }

    public override VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        foreach (var each in buffInfoContainer)
        {
            // With add 2, Start raises EP by 2 and Stop lowers it by 2.
            each._targetCard.SelfBattlePlayer.Ep -= each._intValue;
        }
        // Clearing the records makes a second Stop change nothing.
        buffInfoContainer.Clear();
        return NullVfxWithLoading.GetInstance();
    }
}
