/*
 * Network variant of the skill that grants EP to all, adding nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;
using Wizard.Battle.View.Ui;

/// <summary>
/// EP全体付与
/// </summary>
public class NetworkSkill_possess_ep_modifier : Skill_possess_ep_modifier
{
    public NetworkSkill_possess_ep_modifier(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
