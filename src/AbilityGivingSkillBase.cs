/*
 * Gives each target card one ability through the derived class's Give and records each target so
 * that Restore can later take the ability back. The give effects of all targets play in parallel,
 * wrapped after the skill's own loading effect. Restore calls ForceDeprive when isLose is set, and
 * Deprive otherwise.
 */
using System.Linq;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象に能力を一つ付与する。Stopか、対象がスキルを失った時に戻す。付与する能力は派生クラスが決める
/// </summary>
public abstract class AbilityGivingSkillBase : RestoringSkillBase
{
    protected AbilityGivingSkillBase(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    /// <summary>バトルログに出す付与の種類</summary>
    protected abstract SkillGainType GainType { get; }

    /// <summary>
    /// Returns one target's grant effect. Start registers each of these into a single parallel
    /// player, so the grant effects of all targets run together.
    /// </summary>
    protected abstract VfxBase Give(SkillApplyInformation info);

    protected abstract VfxBase Deprive(SkillApplyInformation info);

    protected abstract VfxBase ForceDeprive(SkillApplyInformation info);

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var vfx = ParallelVfxPlayer.Create();
        foreach (var target in parameter.targetCards)
        {
            vfx.Register(Give(target.SkillApplyInformation));

            //SetOnLostCard付与
            Record(target);
        }

        // バトルログを表示
        if (IsBattleLog && parameter.targetCards.Count() > 0)
        {
            BattleLogManager.GetInstance().AddLogSkillGain(parameter.targetCards.ToList(), this, GainType, 0);
        }

        // A sequential wrapper: the skill effect for all targets is registered first, and the
        // parallel grant effects are registered after it as the main effect.
        var vfx2 = VfxWithLoadingSequential.Create();
        vfx2.RegisterVfxWithLoading(CreateSkillEffect(SkillPrm.resourceMgr, parameter.targetCards));
        vfx2.RegisterToMainVfx(vfx);
        return vfx2;
    }

    protected override VfxBase Restore(BuffInfoContainer container, SkillProcessor skillProcessor, bool isLose)
    {
        var info = container._targetCard.SkillApplyInformation;
        return isLose ? ForceDeprive(info) : Deprive(info);
    }
}
