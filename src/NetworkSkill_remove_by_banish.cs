/*
 * Network banish-removal skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;
using Wizard.Battle.View.Ui;

public class NetworkSkill_remove_by_banish : Skill_remove_by_banish
{
    public NetworkSkill_remove_by_banish(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
