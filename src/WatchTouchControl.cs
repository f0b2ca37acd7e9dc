/*
 * Restricts the network touch control for watch mode. Four flags, all set to true by the
 * constructor, each make one IsFeasible check report false before the base rule is reached. Card
 * hit lookup searches both players' cards, not only the local side. Tapping a qualifying card
 * registers a select-card processor and may open its detail view. Alert handling is cut down to
 * clearing the stored alert card.
 */
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using Wizard.Battle.MessagePack;
using Wizard.Battle.Touch;
using Wizard.Battle.View.Vfx;
///<summary>
///観戦モード用のタッチクラス
///</summary>
public class WatchTouchControl : NetworkTouchControl
{
    private const float IDLE_TIME = 20f;
    private const int IDLE_EMOTE_KIND = 3;//Ready IDLEのIDはここに決め打ち
    private Coroutine idleTimeCoroutine;
    private ClassCharaPrm.EmotionType _previousEmotionType;

    /// <summary>
    /// Outside code can set these flags but only this class can read them. While a flag is true,
    /// its IsFeasible override returns false without asking the base class, so clearing a flag
    /// restores the base behaviour for that action.
    /// </summary>
    public bool notAttackFlag { private get; set; }
    public bool notEmoteFlag { private get; set; }
    public bool notDragPlayCardFlag { private get; set; }
    public bool notEvolCardFlag { private get; set; }

    public WatchTouchControl(BattleManagerBase battleMgr, BattleCamera battleCamera, BackGroundBase backGround)
        : base(battleMgr,battleCamera,backGround)
    {
        // Attacking, emoting, drag-playing and evolving all start blocked.
        notAttackFlag = true;
        notEmoteFlag = true;
        notDragPlayCardFlag = true;
        notEvolCardFlag = true;
    }

    //****************************************************************************
    // OVERRIDE
    //****************************************************************************
    protected override bool IsFeasibleAttack()
    {
        if (notAttackFlag)
        {
            return false;
        }
        return base.IsFeasibleAttack();
    }

    protected override bool IsFeasibleEmote()
    {
        if (notEmoteFlag)
        {
            return false;
        }
        return base.IsFeasibleEmote();
    }

    protected override bool IsFeasiblePlayCard()
    {
        if (notDragPlayCardFlag)
        {
            return false;
        }
        return base.IsFeasiblePlayCard();
    }

    protected override bool IsFeasibleEvol()
    {
        if (notEvolCardFlag)
        {
            return false;
        }
        return base.IsFeasibleEvol();
    }

    protected override void StopDraggingArrow()
    {
        // 矢印は使わない
    }

    /// <summary>
    /// The parent of the hit collider's object is taken as the card root. Lookups run in a fixed
    /// order, and the first match wins: the player's cards, the player's select list, the enemy's
    /// cards, then the enemy's select list. Null is returned if nothing matches.
    /// </summary>
    protected override BattleCardBase GetHitCardFromRayCastHit(RaycastHit hit)
    {
        //視聴モードでは、本来のGetHitCardと違い自カード以外のカードも取得できるようにする。
        GameObject cardRootGameObject =hit.collider.gameObject.transform.parent.gameObject;

        //自分の山札、盤面を探索
        var card = BattlePlayer.FindCardFromGameObject(cardRootGameObject);
        if (card != null)
        {
            return card;
        }
        else
        {
            card = BattlePlayer.BattleView.GetSelectCardList().FirstOrDefault(s => s.BattleCardView.GameObject == cardRootGameObject);

            if (card != null)
            {
                return card;
            }
        }
        //自操作範囲の外で、相手を探索
        card = BattleEnemy.FindCardFromGameObject(cardRootGameObject);
        if (card != null)
        {
            return card;
        }
        else
        {
            card = BattleEnemy.BattleView.GetSelectCardList().FirstOrDefault(s => s.BattleCardView.GameObject == cardRootGameObject);

            if (card != null)
            {
                return card;
            }
        }
        return null;
    }

    // 見たいカードタップでのイベント
    protected override void WatchChoiceDetail(BattleCardBase hitCard, ParallelVfxPlayer parallelVfx)
    {
        // Null cards and cards in hand, in the deck, in play or dead are ignored, so only cards in
        // other states get handled.
        if (hitCard == null || hitCard.IsInHand || hitCard.IsInDeck || hitCard.IsInplay || hitCard.IsDead)
        {
            return;
        }
        //選択したカードを記憶し、以降のTouchProcessに渡す
        _hitCard = hitCard;

        //見たいカードがタップされた時の処理
        var selectCardProces = new SelectCardProcessor(_battleMgr, _hitCard, _inputMgr, _pressedCard != null);
        parallelVfx.Register<VfxBase>(RegisterTouchProcessor(selectCardProces));
        // The detail view opens only at full size or larger: a card scaled to 0.8 on x still gets
        // its processor registered but no detail view.
        if (hitCard.BattleCardView.Transform.localScale.x >= 1)
        {
            StartOpenHandDetail(_hitCard, false);
        }
    }

    // 赤なので見れない
    protected override void HideAlert()
    {
        // No alert is ever drawn here; the stored card is only cleared, and IsShowingAlert always
        // reports false.
        _alertCard = null;
    }
    protected override bool IsShowingAlert()
    {
        return false;
    }
}
