/*
 * Network destroy-removal skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

public class NetworkSkill_remove_by_destroy : Skill_remove_by_destroy
{
    public NetworkSkill_remove_by_destroy(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
