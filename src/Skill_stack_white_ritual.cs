/*
 * Adds the add option, 1 by default, to each target's white ritual count and queues one
 * count-change effect per target to play in order.
 */
using System.Linq;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 白の儀式のスタックを対象に積む(addオプション、既定1)
/// </summary>
public class Skill_stack_white_ritual : SkillBase
{
    public Skill_stack_white_ritual(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var add = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.add, 1);
        var vfx = VfxWithLoadingSequential.Create();
        foreach (var target in parameter.targetCards)
        {
            // The count is changed at once; only its display waits for the queued effect.
            target.SkillApplyInformation.GiveWhiteRitualCount(add);
            vfx.RegisterToMainVfx(new ChangeWhiteRitualCountVfx(target, add));
            // With battle logging on, one log line is written per target.
            if (IsBattleLog)
            {
                BattleLogManager.GetInstance().AddLogGiveWhiteRitualStack(add, target, this);
            }
        }
        return vfx;
    }
}
