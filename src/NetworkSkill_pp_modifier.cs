/*
 * Network PP modifier skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

public class NetworkSkill_pp_modifier : Skill_pp_modifier
{
    public NetworkSkill_pp_modifier(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
