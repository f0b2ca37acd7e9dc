// Stand-in for the game's battle engine (not the real engine): the "power_down" skill is built and listed
// as a card's buff, but does nothing when it runs.
using Wizard.Battle.View.Vfx;

public class Skill_power_down : SkillBase
{
    public Skill_power_down(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {
    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        return NullVfxWithLoading.GetInstance();
    }
}
