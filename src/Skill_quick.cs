/*
 * Grants each target card the quick ability when the skill starts, and takes it away when the
 * skill stops or when the card loses the skill. Start records one entry per target in the
 * inherited buffInfoContainer list and hooks a lose handler on that card. Stop and the handler
 * both read and remove those entries, so that list is the state they share. Start also registers
 * when-attach ability info with the skill processor for each target, and it queues each give
 * effect after the skill effect's loading part.
 */
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

public class Skill_quick : SkillBase
{
    public Skill_quick(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var vfx = VfxWithLoadingSequential.Create();

        foreach(var target in parameter.targetCards){
            // GiveQuick returns the effect for granting quick, but the effect is not played here;
            // it is queued into the main sequence at the end of the loop.
            var giveVfx = target.SkillApplyInformation.GiveQuick();
            var targetCard = target;

            //SetOnLostCard付与
            var buffInfo = AddBuffInfoIfNeeded(target);
            // Only the card and its buff matter to this skill, so the other arguments are left at
            // empty values (-1, empty text, nulls, 0). The same container instance is passed to
            // SetOnLoseEvent, so the handler can later remove exactly this entry.
            var buffInfoContainer = new BuffInfoContainer(
                targetCard,
                buffInfo,
                -1,
                "",
                null,
                0,
                null,
                null,
                null,
                null);
            this.buffInfoContainer.Add(buffInfoContainer);
            SetOnLoseEvent(targetCard, buffInfo, buffInfoContainer);

            //変身カード分処理
            var cardList = new List<BattleCardBase>();
            cardList.Add(target);
            // A one-card list holding the target becomes the skill info for the processor, and the
            // player pair is taken from the target card's own side, not from the skill owner.
            var battlePlayerPair = new Wizard.BattlePlayerPair(targetCard.SelfBattlePlayer, targetCard.OpponentBattlePlayer);
            parameter.skillProcessor.Register(targetCard.Skills.CreateWhenAttachAbilityInfo(
                parameter.skillProcessor,
                battlePlayerPair,
                this,
                BattlePlayerBase.ConvertToSkillInfoCollection(cardList)));

            //VFX入力
            vfx.RegisterToMainVfx(giveVfx);
        }

        //エフェクト表示登録
        vfx.RegisterVfxWithLoading(CreateSkillEffect(this.SkillPrm.resourceMgr, parameter.targetCards));

        // バトルログを表示
        if (IsBattleLog && parameter.targetCards.Count() > 0)
        {
            // The Count() > 0 check above keeps an empty target list from producing a gain entry.
            BattleLogManager.GetInstance().AddLogSkillGain(parameter.targetCards.ToList(), this, SkillGainType.Quick, 0);
        }

        return vfx;
    }

    public override VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        // After base.Stop, each recorded target has quick removed and its buff taken off, and
        // every deprive effect plays in parallel.
        base.Stop(skillProcessor);

        var vfx = ParallelVfxPlayer.Create();
        foreach(var each in buffInfoContainer){
            vfx.Register(each._targetCard.SkillApplyInformation.DepriveQuick());
            each._targetCard.RemoveBuffInfo(each._buffInfo);
        }
        // Clearing the list means a second Stop finds nothing left to undo.
        buffInfoContainer.Clear();
        return VfxWithLoading.Create(vfx);
    }

    public override void SetOnLoseEvent(BattleCardBase targetCard, BuffInfo buff, BuffInfoContainer container)
    {
        // If the card loses this skill before Stop, the handler removes the card's buff and its
        // own container entry, so Stop won't deprive that card again. It returns the forced
        // deprive effect.
        targetCard.OnLoseSkillOneTime += (SkillBase loseSkill, SkillProcessor skillProcessor, BattleCardBase card) => {
            card.RemoveBuffInfo(buff);
            buffInfoContainer.Remove(container);
            return card.SkillApplyInformation.ForceDepriveQuick();
        };
    }


}
