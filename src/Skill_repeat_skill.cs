/*
 * Gives each class card among the targets a repeat-skill entry keyed by the repeat_type and target
 * options, adds a buff for it, and removes those buffs on Stop. A card that already holds an entry
 * with the same timing and target is skipped. The battle log entry depends on the repeat type. It
 * is written only while the owner's class is alive and holds at most one entry of this timing.
 * CheckCardType is a static helper that matches a type text against unit and field cards.
 */
using System.Linq;

class Skill_repeat_skill : SkillBase
{

    public Skill_repeat_skill(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {
    }

    public override Wizard.Battle.View.Vfx.VfxWithLoading Start(CallParameter parameter)
    {
        var vfx = Wizard.Battle.View.Vfx.VfxWithLoadingSequential.Create();
        // repeat_type defaults to empty text and target defaults to "unit"; both become the key
        // for the duplicate check below.
        var option = OptionValue.GetString(SkillFilterCreator.ContentKeyword.repeat_type, "");
        var targetOption = OptionValue.GetString(SkillFilterCreator.ContentKeyword.target, "unit");
        var skillGainType = Wizard.Battle.UI.SkillGainType.Null;
        if (IsBattleLog)
        {
            // スキル獲得のログを出す場合はリピートのログは出さない
            var repreat_type_option = OptionValue.GetOption(SkillFilterCreator.ContentKeyword.repeat_type);
            // Only "when_destroy" maps to a gain type, RepeatLastWord; any other value keeps Null.
            switch(repreat_type_option)
            {
                case "when_destroy":
                    skillGainType = Wizard.Battle.UI.SkillGainType.RepeatLastWord;
                    break;
                default:
                    skillGainType = Wizard.Battle.UI.SkillGainType.Null;
                    break;
            }
        }

        foreach (var card in parameter.targetCards)
        {
            // Targets that are not ClassBattleCardBase are ignored entirely.
            if (card is ClassBattleCardBase)
            {   
                // 同じタイミングで同じターゲットのスキルを発動している場合は何もしない。
                if(!card.SkillApplyInformation.RepeatSkillTimingList.Any(s=>(s.Timing == option) && (s.Target == targetOption)))
                {
                    vfx.RegisterToMainVfx(card.SkillApplyInformation.GiveRepeatSkill(option, targetOption, this));

                    // A new BuffInfo is built from the owner card's base id for every card that
                    // passes the check.
                    var buffInfo = new BuffInfo(SkillPrm.ownerCard.BaseParameter.BaseCardId, this);
                    card.AddBuffInfo(buffInfo);
                    if (card.IsClass)
                    {
                        UpdateClassBuffIfActive(card);
                    }
                    // No lose handler is set for this entry, so only Stop removes its buff.
                    var buffInfoContainer = new BuffInfoContainer(card, buffInfo, -1, "", null, 0, null, null, null, null);
                    this.buffInfoContainer.Add(buffInfoContainer);
                }
            }
        }

        vfx.RegisterVfxWithLoading(CreateSkillEffect(this.SkillPrm.resourceMgr, parameter.targetCards));

        // バトルログを表示
        if(IsBattleLog 
            && !SkillPrm.selfBattlePlayer.Class.IsDead
            && SkillPrm.ownerCard.SelfBattlePlayer.Class.SkillApplyInformation.RepeatSkillTimingList.Where(s=>s.Timing == option).Count() <= 1)
        {
            BattleLogManager.GetInstance().AddLogSkillGain(parameter.targetCards.ToList(), this, skillGainType);
        }

        return vfx;
    }

    public override Wizard.Battle.View.Vfx.VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        // Each recorded buff is removed and class cards are refreshed; the method returns a null
        // effect.
        base.Stop(skillProcessor);

        foreach(var each in buffInfoContainer){
            each._targetCard.RemoveBuffInfo(each._buffInfo);
            if (each._targetCard.IsClass)
            {
                UpdateClassBuffIfActive(each._targetCard);
            }
        }

        return Wizard.Battle.View.Vfx.NullVfxWithLoading.GetInstance();
    }

    /// <summary>
    /// Returns true only for "unit" on a unit card or "field" on a field card. Any other type text
    /// returns false.
    /// </summary>
    public static bool CheckCardType(string cardType, BattleCardBase card)
    {
        if (
            ( cardType == "unit" && card.IsUnit)
            || ( cardType == "field" && card.IsField))
        {
            return true;
        }
        return false;
    }
}
