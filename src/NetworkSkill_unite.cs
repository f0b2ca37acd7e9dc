/*
 * Network unite skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

public class NetworkSkill_unite : Skill_unite
{
    public NetworkSkill_unite(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
