// Stand-in for the game's battle engine (not the real engine): the "token_draw_modifier" skill is built and listed
// as a card's buff, but does nothing when it runs.
using Wizard.Battle.View.Vfx;

public class Skill_token_draw_modifier : SkillBase
{
    public Skill_token_draw_modifier(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {
    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        return NullVfxWithLoading.GetInstance();
    }
}
