/*
 * For each target, gathers its skills with the timing named by the type option, excluding this
 * one, and queues them as one activation aimed at that target.
 */
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// トリガー: 対象のカードのうち、typeオプションのタイミングのスキルを発動させる(スキルプロセッサーに登録する)
/// </summary>
public class Skill_trigger : SkillBase
{
    public Skill_trigger(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var timing = OptionValue.GetString(SkillFilterCreator.ContentKeyword.type, "");
        foreach (var target in parameter.targetCards.ToList())
        {
            // Unlike Skill_invoke_skill, nothing checks or marks whether a skill was already
            // invoked, so it can be triggered again.
            var skills = target.Skills.Where(s => s != this && s.SkillPrm.buildInfo._timing == timing).ToList();
            // A target with no matching skill adds no activation.
            if (skills.Count > 0)
            {
                parameter.skillProcessor.Register(new SkillActivation(skills, new List<BattleCardBase> { target }));
            }
        }
        return NullVfxWithLoading.GetInstance();
    }
}
