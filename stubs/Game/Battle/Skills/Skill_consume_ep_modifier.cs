// Stand-in for the game's battle engine (not the real engine): the "consume_ep_modifier" skill is built and listed
// as a card's buff, but does nothing when it runs.
using Wizard.Battle.View.Vfx;

public class Skill_consume_ep_modifier : SkillBase
{
    public Skill_consume_ep_modifier(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {
    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        return NullVfxWithLoading.GetInstance();
    }
}
