/*
 * Network powerup skill that skips applying combat modifiers to deck cards whose data has already
 * arrived from the network.
 */
using System;
using System.Linq;
using UnityEngine;
using Wizard.Battle.View.Vfx;

/// <summary>
/// パワーアップ指定スキル
/// </summary>
public class NetworkSkill_powerup : Skill_powerup
{
    public NetworkSkill_powerup(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
    protected override VfxBase GiveCombatModifier(BattleCardBase card, ICardOffenseModifier offenseModifier, ICardLifeModifier lifeModifier, CallParameter parameter)
    {
        // This applies only to cards in the deck, outside replays, and only when the owner is the
        // opponent or the battle is being watched.
        if (card.IsInDeck && (!GameMgr.GetIns().IsReplayBattle && (!SkillPrm.ownerCard.IsPlayer || GameMgr.GetIns().IsWatchBattle)))
        {
            if (((NetworkBattleManagerBase)BattleManagerBase.GetIns()).networkBattleData.GetReceiveData().GetReceiveCardList().Any(c => c.Index == card.Index))
            {
                // The buff info is still recorded, but the base modifier and its effect are
                // skipped.
                AddBuffInfoIfNeeded(card);
                return NullVfx.GetInstance();
            }
        }
        return base.GiveCombatModifier(card, offenseModifier, lifeModifier, parameter);
    }
}
