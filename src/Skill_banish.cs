/*
 * Every target card is marked as destroyed by skill and then banished through its own player's
 * CardManagement call. The targets are first split by zone into in-play, hand and deck lists,
 * taken before the loop so they reflect where each card was before banishing. Both players' deck
 * sizes are also saved before banishing. Later, when logging is on, those lists produce death,
 * hand-banish and deck-banish log entries, and the saved sizes feed each affected player's
 * deck-change event. A spell attack count is added when any target is on a different side from the
 * owner. The result sequences the skill effect before the banish visuals.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard.Battle.View;
using Wizard.Battle.View.Vfx;
using Wizard.Battle.View.Animator;
using Wizard.Battle.UI;
using Wizard.Multi.Dataflow;

//
// 「ゲームから除外する」効果を実装するためのクラスです。
//
public class Skill_banish : SkillBase
{
    /// <summary>
    /// コンストラクタ。各種初期化はここで行います。
    /// </summary>
    /// <param name="skillPrm">スキル用定数構造体なのです</param>
    /// <param name="option">Option文字列{key|type, value}</param>
    public Skill_banish ( SkillParameter skillPrm , string option ):base( skillPrm , option )
    {
    }

    /// <summary>
    /// This skill never shows a target indicator.
    /// </summary>
    public override bool IsTargetIndicate
    {
        get { return false; }
    }

    /// <summary>
    /// These helpers compare a card's owner with the skill's own player and with the opposing
    /// player.
    /// </summary>
    private bool IsSelfPlayerCard( BattleCardBase c ) { return c.SelfBattlePlayer == SkillPrm.selfBattlePlayer; }
    private bool IsOpponentPlayerCard( BattleCardBase c ) { return c.SelfBattlePlayer == SkillPrm.opponentBattlePlayer; }

    /// <summary>
    /// スキルを発動するのです
    /// </summary>
    /// <param name="parameter">起動タイミングによって引数に意味が異なるので注意なのです!!</param>
    /// <returns>Vfxクラスのインスタンスです。</returns>
    public override VfxWithLoading Start(CallParameter parameter)
    {
        // exceptionFlg is true when the is_open option equals the _true keyword string (the
        // default is _false), or when OnWhenDraw is nonzero and the target filter is a
        // SkillTargetSelfFilter. It is passed to CardManagement and also controls the deck-card
        // reveal visuals and the deck log below.
        var exceptionFlg = ( OptionValue.GetOption( SkillFilterCreator.ContentKeyword.is_open , ContentKeywordExt.ToStringCustom( SkillFilterCreator.ContentKeyword._false ) ) == ContentKeywordExt.ToStringCustom( SkillFilterCreator.ContentKeyword._true ) ||
                           ( OnWhenDraw != 0 && ApplyingTargetFilter is SkillTargetSelfFilter ) );
        var targetCards = parameter.targetCards.ToList();
        // An in-play card counts as a death unless it has both IsBanishByDestroy and
        // IsIndestructible; a card with both set is left out of the death log. In forecast mode
        // all three lists are null, which skips their logging.
        var battleDrawCards = ( !BattleManagerBase.IsForecast ) ? targetCards.Where( c => c.IsInplay && ( !c.SkillApplyInformation.IsBanishByDestroy || !c.SkillApplyInformation.IsIndestructible ) ).ToList() : null;
        var battleHandCards = ( !BattleManagerBase.IsForecast ) ? targetCards.Where( c => c.IsInHand ).ToList() : null;
        var battleDeckCards = ( !BattleManagerBase.IsForecast ) ? targetCards.Where( c => c.IsInDeck ).ToList() : null;

        // The counts are saved before banishing so that CallOnChangeDeckAfterEvent receives each
        // player's deck size from before the skill.
        var beforeDeckCardCountSelf   = SkillPrm.selfBattlePlayer.DeckCardList.Count;
        var beforeDeckCardCountTarget = SkillPrm.opponentBattlePlayer.DeckCardList.Count;

        var vfx = ParallelVfxPlayer.Create();
        foreach( var card in targetCards )
        {
            // 戦死扱いフラグを立てる
            card.FlagCardAsDestroyedBySkill();
            // The card's own player performs the banish, not the skill owner, so targets on either
            // side go through the correct player.
            vfx.Register( card.SelfBattlePlayer.CardManagement( card , parameter.skillProcessor , BattlePlayerBase.CARD_MANAGEMENT.BANISH , UsedRandom , null , null , null , null , exceptionFlg ) );
        }

        if( null != SkillPrm )
        {
            if( null != SkillPrm.ownerCard )
            {
                var isFriendBanish = true;
                // isFriendBanish stays true when every target has the owner's IsPlayer value,
                // including when there are no targets; a single opposing target turns it false and
                // the loop stops.
                foreach( var command in parameter.targetCards )
                {
                    if( command.IsPlayer != SkillPrm.ownerCard.IsPlayer )
                    {
                        isFriendBanish = false;
                        break;
                    }
                }
                if( false == isFriendBanish )
                {
                    NtLogManager.addNtAttackTimes( SkillPrm.ownerCard.IsPlayer , NtLogManager.ATTACK_TIMES_TYPE.SPELL );
                }
            }
        }

        // 戦闘ログに追加
        if( IsBattleLog )
        {
            if( battleDrawCards != null )
            {
                BattleLogManager.GetInstance().AddLogSkillDeath( battleDrawCards , this );
            }
            if( battleHandCards != null )
            {
                // Hand cards are split by IsPlayer, and the boolean tells the log which side each
                // batch belongs to.
                BattleLogManager.GetInstance().AddLogSkillBanishHand( battleHandCards.Where( c => c.IsPlayer ).ToList() , true , this );
                BattleLogManager.GetInstance().AddLogSkillBanishHand( battleHandCards.Where( c => !c.IsPlayer ).ToList() , false , this );
            }
            if( battleDeckCards != null )
            {
                if( exceptionFlg )
                {
                    // For each deck card, the cost list is computed now and applied to the view
                    // only when the InstantVfx plays. The banish-deck vfx is registered whether or
                    // not the card has a view.
                    foreach( var card in battleDeckCards )
                    {
                        var costList = new List<int>();
                        if( card.BattleCardView != null )
                        {
                            costList = card.BattleCardView.GetUseCostList( card.Cost );
                            vfx.Register( InstantVfx.Create( () =>
                            {
                                card.BattleCardView.UpdateCost( costList , false , false , true , false );
                                card.BattleCardView.UpdateOffence( card.Atk ); // アタック更新
                                card.BattleCardView.UpdateLife( card.Life ); // ライフ更新
                            }
                            ) );
                        }
                        vfx.Register( new BanishDeckCardVfx( card.BattleCardView ) );
                    }
                }
                BattleLogManager.GetInstance().AddLogSkillBanishDeck( battleDeckCards.Where( c => c.IsPlayer ).ToList() , this , exceptionFlg );
                BattleLogManager.GetInstance().AddLogSkillBanishDeck( battleDeckCards.Where( c => !c.IsPlayer ).ToList() , this , exceptionFlg );
                // A deck-change event fires for a player only if one of that player's deck cards
                // was among the targets. Like the rest of this block, it runs only when
                // IsBattleLog is set and the game is not forecasting.
                if( battleDeckCards.Any( c => c.SelfBattlePlayer == SkillPrm.selfBattlePlayer ) )
                {
                    SkillPrm.selfBattlePlayer.CallOnChangeDeckAfterEvent( beforeDeckCardCountSelf , parameter.skillProcessor , new List<BattleCardBase>() );
                }
                if( battleDeckCards.Any( c => c.SelfBattlePlayer == SkillPrm.opponentBattlePlayer ) )
                {
                    SkillPrm.opponentBattlePlayer.CallOnChangeDeckAfterEvent( beforeDeckCardCountTarget , parameter.skillProcessor , new List<BattleCardBase>() );
                }
            }
        }

        // The skill effect and its loading are registered together with the parallel banish vfx as
        // the main part.
        var bg = VfxWithLoadingSequential.Create();
        bg.RegisterVfxWithLoading( CreateSkillEffect( SkillPrm.resourceMgr , targetCards , false ) );
        bg.RegisterToMainVfx( vfx );
        return bg;
    }
}
