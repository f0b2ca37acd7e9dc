using System.Linq;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象に突進(出たターンにユニットを攻撃できる)を付与する。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class Skill_rush : SkillBase
{
    public Skill_rush(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var vfx = ParallelVfxPlayer.Create();
        foreach (var target in parameter.targetCards)
        {
            vfx.Register(target.SkillApplyInformation.GiveRush());

            //SetOnLostCard付与
            var buffInfo = AddBuffInfoIfNeeded(target);
            var container = new BuffInfoContainer(target, buffInfo);
            buffInfoContainer.Add(container);
            SetOnLoseEvent(target, buffInfo, container);
        }

        // バトルログを表示
        if (IsBattleLog && parameter.targetCards.Count() > 0)
        {
            BattleLogManager.GetInstance().AddLogSkillGain(parameter.targetCards.ToList(), this, SkillGainType.Rush, 0);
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
            vfx.Register(each._targetCard.SkillApplyInformation.DepriveRush());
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
            return card.SkillApplyInformation.ForceDepriveRush();
        };
    }
}
