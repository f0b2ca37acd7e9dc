/*
 * Network killer skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

public class NetworkSkill_killer : Skill_killer
{
    public NetworkSkill_killer(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
