/*
 * Network return-card skill that adds nothing beyond the base constructor.
 */
using UnityEngine;
using Wizard.Battle.View.Vfx;

public class NetworkSkill_return_card : Skill_return_card
{
    public NetworkSkill_return_card(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
}
