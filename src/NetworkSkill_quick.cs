/*
 * Network QUICK skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

/// <summary>
/// QUICK指定スキル
/// </summary>
public class NetworkSkill_quick : Skill_quick
{
    public NetworkSkill_quick(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
