// Stand-in for the game's battle engine (not the real engine): the "ignore_guard" skill is built and listed
// as a card's buff, but does nothing when it runs.
using Wizard.Battle.View.Vfx;

public class Skill_ignore_guard : SkillBase
{
    public Skill_ignore_guard(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {
    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        return NullVfxWithLoading.GetInstance();
    }
}
