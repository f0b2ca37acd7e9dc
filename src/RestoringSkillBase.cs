/*
 * Base for skills that give something to targets and undo it once, when the skill stops or when a
 * target loses the skill; derived classes decide how through Restore. Record adds the buff, puts a
 * container in buffInfoContainer and hooks a lose handler for that target. Stop and the handler
 * both take containers out of that list, so whichever runs first removes the buff and restores,
 * and the other finds nothing left. Restore is always called after the buff is already removed.
 */
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象に与えたものを、Stopか対象がスキルを失った時に一度だけ戻すスキルの基底。戻し方は派生クラスが決める
/// </summary>
public abstract class RestoringSkillBase : SkillBase
{
    protected RestoringSkillBase(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    /// <summary>containerの対象に与えたものを戻す(バフは外し済み)。isLoseは対象がスキルを失った時</summary>
    protected abstract VfxBase Restore(BuffInfoContainer container, SkillProcessor skillProcessor, bool isLose);

    /// <summary>対象にこのスキルのバフを付け、戻す時のためにcontainerを覚えておく</summary>
    protected BuffInfoContainer Record(BattleCardBase target, int intValue = -1, SkillBase attachSkill = null, string stringValue = "")
    {
        var buffInfo = AddBuffInfoIfNeeded(target);
        var container = new BuffInfoContainer(target, buffInfo, intValue, stringValue, attachSkill);
        buffInfoContainer.Add(container);
        // Hooked after the container is in the list, so the handler's Remove can find it.
        SetOnLoseEvent(target, buffInfo, container);
        return container;
    }

    public override VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        base.Stop(skillProcessor);

        var vfx = ParallelVfxPlayer.Create();
        foreach (var each in buffInfoContainer)
        {
            each._targetCard.RemoveBuffInfo(each._buffInfo);
            vfx.Register(Restore(each, skillProcessor, false));
        }
        buffInfoContainer.Clear();
        return VfxWithLoading.Create(vfx);
    }

    public override void SetOnLoseEvent(BattleCardBase targetCard, BuffInfo buff, BuffInfoContainer container)
    {
        targetCard.OnLoseSkillOneTime += (SkillBase loseSkill, SkillProcessor skillProcessor, BattleCardBase card) => {
            // Stopで戻し済みなら何もしない
            if (!buffInfoContainer.Remove(container))
            {
                return NullVfx.GetInstance();
            }
            card.RemoveBuffInfo(buff);
            return Restore(container, skillProcessor, true);
        };
    }
}
