// Stand-in for the game's battle engine (not the real engine): the "cost_change" skill is built and listed
// as a card's buff, but does nothing when it runs.
using Wizard.Battle.View.Vfx;

public class Skill_cost_change : SkillBase
{
    public Skill_cost_change(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {
    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        return NullVfxWithLoading.GetInstance();
    }
}
