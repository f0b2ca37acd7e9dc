using System.Linq;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象にダメージを防ぐシールドを付与する。typeオプション(all/skill/spell/attack、既定all)で防ぐものを決める。
/// Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_shield : SkillBase
{
    public Skill_shield(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var type = OptionValue.GetString(SkillFilterCreator.ContentKeyword.type, "all");
        var vfx = ParallelVfxPlayer.Create();
        foreach (var target in parameter.targetCards)
        {
            vfx.Register(target.SkillApplyInformation.GiveShield(type));

            var buffInfo = AddBuffInfoIfNeeded(target);
            // 戻す時に同じtypeを外すため覚えておく
            var container = new BuffInfoContainer(target, buffInfo, -1, type);
            buffInfoContainer.Add(container);
            SetOnLoseEvent(target, buffInfo, container);
        }

        if (IsBattleLog && parameter.targetCards.Count() > 0)
        {
            BattleLogManager.GetInstance().AddLogSkillGain(parameter.targetCards.ToList(), this, GetGainType(type), 0);
        }

        var vfx2 = VfxWithLoadingSequential.Create();
        vfx2.RegisterVfxWithLoading(CreateSkillEffect(SkillPrm.resourceMgr, parameter.targetCards));
        vfx2.RegisterToMainVfx(vfx);
        return vfx2;
    }

    public override VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        base.Stop(skillProcessor);

        var vfx = ParallelVfxPlayer.Create();
        foreach (var each in buffInfoContainer)
        {
            vfx.Register(each._targetCard.SkillApplyInformation.DepriveShield(each._stringValue));
            each._targetCard.RemoveBuffInfo(each._buffInfo);
        }
        buffInfoContainer.Clear();
        return VfxWithLoading.Create(vfx);
    }

    public override void SetOnLoseEvent(BattleCardBase targetCard, BuffInfo buff, BuffInfoContainer container)
    {
        targetCard.OnLoseSkillOneTime += (SkillBase loseSkill, SkillProcessor skillProcessor, BattleCardBase card) => {
            card.RemoveBuffInfo(buff);
            buffInfoContainer.Remove(container);
            return card.SkillApplyInformation.ForceDepriveShield(container._stringValue);
        };
    }

    static SkillGainType GetGainType(string type)
    {
        switch (type)
        {
            case "skill": return SkillGainType.ShieldSkill;
            case "spell": return SkillGainType.ShieldSpell;
            case "attack": return SkillGainType.ShieldAttack;
            default: return SkillGainType.ShieldAll;
        }
    }
}
