using Wizard.Battle.View.Vfx;

/// <summary>
/// Network variant with no overrides; behavior comes entirely from Skill_not_be_attacked.
/// </summary>
public class NetworkSkill_not_be_attacked : Skill_not_be_attacked
{
    public NetworkSkill_not_be_attacked(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
