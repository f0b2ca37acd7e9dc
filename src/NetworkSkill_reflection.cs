/*
 * Network reflection skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

public class NetworkSkill_reflection : Skill_reflection
{
    public NetworkSkill_reflection(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
