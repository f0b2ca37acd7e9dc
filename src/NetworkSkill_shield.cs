/*
 * Network shield skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

public class NetworkSkill_shield : Skill_shield
{
    public NetworkSkill_shield(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
