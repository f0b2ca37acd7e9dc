/*
 * Network trigger skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

/// <summary>
/// トリガースキル
/// </summary>
public class NetworkSkill_trigger : Skill_trigger
{
    public NetworkSkill_trigger(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
