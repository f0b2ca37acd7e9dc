/*
 * Shifts the owner's play count for this turn by the add option.
 */
using Wizard.Battle.View.Vfx;

/// <summary>
/// このターンにプレイしたカードの枚数を増減する(addオプション)
/// </summary>
public class Skill_play_count_change : SkillBase
{
    public Skill_play_count_change(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public int GetAddCount()
    {
        return OptionValue.GetInt(SkillFilterCreator.ContentKeyword.add, 0);
    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        // add may be negative; the default 0 leaves the count as it is.
        SkillPrm.selfBattlePlayer.PlayCount += GetAddCount();
        return NullVfxWithLoading.GetInstance();
    }
}
