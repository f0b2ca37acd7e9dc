/*
 * Network select skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

/// <summary>
/// セレクトスキル
/// </summary>
public class NetworkSkill_select : Skill_select
{
    public NetworkSkill_select(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
