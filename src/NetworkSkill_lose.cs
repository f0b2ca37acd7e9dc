/*
 * Network lose skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

public class NetworkSkill_lose : Skill_lose
{
    public NetworkSkill_lose(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
