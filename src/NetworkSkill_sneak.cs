/*
 * Network SNEAK skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

/// <summary>
/// SNEAK指定スキル
/// </summary>
public class NetworkSkill_sneak : Skill_sneak
{
    public NetworkSkill_sneak(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
