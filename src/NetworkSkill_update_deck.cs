/*
 * Network update_deck skill that builds each token card with index hints, so the created card
 * lines up with the card sent over the network. It takes a per-target index, a source index from
 * the first target, and a count-from-top flag for the hand, deck and last-target filters. For
 * face-down cards on the opponent's side or in watched battles, it also swaps the token ID for the
 * card ID found in the received deck data. Forecast runs skip all of this.
 */
using System;
using System.Linq;
using UnityEngine;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 山札を書き換えるスキル
/// </summary>
public class NetworkSkill_update_deck : Skill_update_deck
{
    public NetworkSkill_update_deck(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
    protected override BattleCardBase CreateTokenCard
        (CallParameter parameter, int tokenId, int repeatCount, int tokenIdIndex, BattlePlayerBase targetPlayer)
    {
        // A forecast creates a plain next-index card, with no network lookups.
        if (BattleManagerBase.IsForecast)
        {
            return targetPlayer.CreateNextIndexCard(tokenId);
        }

        int sameTargetFromTokenOptionTargetId = -1;
        // This applies only to non-change updates that use target cards, with repeatCount -1, and
        // not to chosen-card filters. tokenIdIndex picks the target, so index 1 uses the second
        // target's Index.
        if (_updateType != OPTION_UPDATE_CHANGE && _isUsingTargetCards && repeatCount == -1 && !(this.ApplyingTargetFilter is SkillTargetChosenCardsFilter))
        {
            sameTargetFromTokenOptionTargetId = parameter.targetCards.ToList()[tokenIdIndex].Index;
        }

        // カードを作成元をコントロールする
        int sameTownIndex = -1;
        if (_isUsingTargetCards)
        {
            // First() needs at least one target whenever target cards are in use.
            sameTownIndex = parameter.targetCards.First().Index;
        }

        bool isCountFromTop = false;
        if (_isUsingTargetCards)
        {
            // 手札の場合は相手の手札から、デッキの場合はデッキの上から作る
            // 手札とデッキしかバグは出ていなかったので最小限の処理にしている
            if (this.ApplyingTargetFilter is SkillTargetHandOtherSelfFilter ||
                this.ApplyingTargetFilter is SkillTargetHandFilter ||
                this.ApplyingTargetFilter is SkillTargetDeckFilter ||
                this.ApplyingTargetFilter is SkillTargetLastTargetFilter
                )
            {
                isCountFromTop = true;
            }
        }

        BattleManagerBase.CardCreateInfo info;

        // 裏カードの場合はデッキペアのIDを格納する。
        if (!IsOpen)
        {
            // 対戦相手は情報が常に来ているはずなので、受信データから取得してくる
            if (GameMgr.GetIns().IsWatchBattle ||
                !targetPlayer.IsPlayer)
            {
                // Matches a received card with a positive ID, the index this card will take
                // (cardTotalNum), a Deck place state, and an isOpponent flag that differs from
                // targetPlayer.IsPlayer.
                var deckTarget = ((NetworkBattleManagerBase)targetPlayer.BattleMgr).networkBattleData.GetReceiveData().
                       GetReceiveCardList().FirstOrDefault(c =>
                       c.CardId > 0 &&
                       c.Index == targetPlayer.cardTotalNum && // 今一時的に作成したカードのインデックス
                       c.ToStateList.Any(s => s == NetworkBattleDefine.NetworkCardPlaceState.Deck) &&
                       (c.isOpponent != targetPlayer.IsPlayer)); // 山札ペアのカード
                if (deckTarget != null)
                {
                    // Without a match, the token ID given by the caller is kept.
                    tokenId = deckTarget.CardId;
                }
            }
        }

        // The card is created in the Deck place state, with the reference-opponent flag and this
        // skill passed through.
        info = new BattleManagerBase.CardCreateInfo(tokenId, targetPlayer.IsPlayer, this.IsTargetChoiceSelectSkill, NetworkBattleDefine.NetworkCardPlaceState.Deck, _isReferenceOpponentCard, this);
        // IndexInfo gets -1, then the per-target index, the count-from-top flag and the source
        // index. The last argument is true only for change updates.
        return BattleManagerBase.GetIns().CreateBattleCardWithGameObject(info,
            new BattleManagerBase.IndexInfo(-1,
            sameTargetFromTokenOptionTargetId,
            isCountFromTop,
            sameTownIndex),
            repeatCount,
            _updateType == OPTION_UPDATE_CHANGE).Value;
    }
}
