/*
 * Network RUSH skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

/// <summary>
/// RUSH指定スキル
/// </summary>
public class NetworkSkill_rush : Skill_rush
{
    public NetworkSkill_rush(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
