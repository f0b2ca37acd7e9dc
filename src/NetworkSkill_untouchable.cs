/*
 * Network untouchable skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

public class NetworkSkill_untouchable : Skill_untouchable
{
    public NetworkSkill_untouchable(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
