/*
 * Names the kinds of tag that steer the AI's scoring of playing, evolving, attacking and trading
 * cards. Most members pair a moment in the game (Play, Fanfare, Evo, Attack, Clash, Break,
 * TurnEnd, Lastword, Damaged, Buff, Heal, Leave and others) with an effect (Damage, Heal, Destroy,
 * Banish, Bounce, Buff, Token, Metamorphose and others). A smaller set carries raw score bonuses,
 * rates or limits. The enum holds no logic, so whatever reads a tag decides its meaning. Members
 * carry no explicit values, so each gets its position counted from zero, and None is declared last
 * rather than first.
 */
namespace Wizard
{
    /// <summary>
    /// Because no member has an explicit number, inserting, removing or moving a member shifts the
    /// value of every member after it, and anything that stores or compares these tags as integers
    /// would then read a different tag. Appending new members directly above None keeps all
    /// existing values unchanged.
    /// </summary>
    public enum AIPlayTagType
    {
        /// <summary>
        /// The first block adjusts play scoring directly: PlayBonus adds to the play evaluation and
        /// PlayBonusRate scales it by a proportion. Per their comments, the Fanfare and Break flags
        /// below are part of that same play evaluation.
        /// </summary>
        PlayBonus,                          //プレイ評価加算   
        PlayBonusRate,                      //プレイ評価加算割合
        FanfareBonus,                       //ファンファーレ加算(プレイ評価の一環)
        IgnoreFanfareBonus,                 //ファンファーレを無視するか(プレイ評価の一環)
        IgnoreBreak,                        //ブレイクを無視するか(プレイ評価の一環)

        /// <summary>
        /// PlayptnBonus is described as a board bonus. Priority packs an asset-defined use order
        /// into a tag, and the PlayoutDamageBonus pair add weight for being wary of attacks, one
        /// plain and one with the Ally prefix.
        /// </summary>
        PlayptnBonus,                       //盤面ボーナス
        Priority,                           //優先順位がアセット側で決まっている時の使用優先度設定圧縮用
        PlayoutDamageBonus,                 //攻撃への警戒評価加算
        AllyPlayoutDamageBonus,   
        PlayoutNextTurn,                    //相手に回復、バフ、強化を許すカードを事前に出来るか
        CostBonus,                          //コストボーナス

        /// <summary>
        /// This block limits or redirects plays: PlayLimit caps how many cards may be played and
        /// PlayPlus raises uses per turn. Target, IgnoreTarget and PlayoutTarget fix or drop the
        /// target used when weighing playing a card against attacking.
        /// </summary>
        PlayLimit,                          //プレイできるカード枚数制限
        PlayPlus,                           //1ターンに使用できる回数増加
        Target,                             //プレイvsアタック　の動的評価のためにプレイカードが使用するターゲット
        IgnoreTarget,                       //プレイ対象を無視しプレイを行う
        PlayoutTarget,                      //プレイ後の攻撃対象を固定する
        AllyPlayBonus,
        EnemyPlayBonus,

        FanfareToken,                       //フォロワー召喚以外の場合プレイ評価が上がるタイプの効果
        PlayToken,
        AddCardToPlayoutPlayPtn,
        PlayDraw,
        HandBonus,
        PlayReanimate,
        /// <summary>
        /// NoInstantAttack tells the evaluation not to assume an attack on play; per its comment,
        /// without it the AI may play aggressively on the premise that such an attack already
        /// happened.
        /// </summary>
        NoInstantAttack,                    //プレイ時アタックは行わない。行った前提でアグロ出しをしてきたりすることがある
        PlaySkip,                           //プレイ時行動がスキップされるスキル
        PlaySkipWithEvo,
        TurnStartAttack,                    //ターン開始時に攻撃するタイプのアミュレット
        BreakBeforePlay,                    //プレイ時ブレイク

        /// <summary>
        /// Evo tags score evolution. The Member and Enemy variants tell whether the unit doing the
        /// evolving sits on the AI's own side or the opponent's, and NoNormalEvo marks cards that
        /// skip the ordinary evolve.
        /// </summary>
        EvoBonus,                           //進化評価加算
        MemberEvoBonus,                     //自身の場にいるユニットが自分を進化を行う場合の評価加算
        EnemyEvoBonus,                      //敵の場にいるユニットが自分を進化を行う場合の評価加算
        EvoHandPlus,                        //進化時手札に加える枚数がランプしている場合、その枚数
        NoNormalEvo,                        //通常進化を行わないスキルを持っているもの
        EvoEvo,
        DamageEvo,
        EvoDamage,
        EvoHandBuff,

        /// <summary>
        /// ClashBonus and AttackBonus add to the score of trading and of attacking; the Clash,
        /// Attack and AfterAttack members that follow name the effect that fires at those moments.
        /// </summary>
        ClashBonus,                         //相打ち時の評価加算
        AttackBonus,                        //アタック時の評価加算
        ClashDestroy,
        ClashBarrier,
        ClashHeal,
        ClashToken,
        ClashBanish,

        AfterClashHeal,

        AttackBuff,
        AttackDestroy,
        AttackBanish,
        AttackBarrier,
        AttackHeal,
        AttackDiscard,
        AttackAttackableCount,
        AfterAttackEvo, //攻撃時に自身と相手の位置を入れ替えるアニメーションが入るため、その前提で動的評価を行う
        AfterAttackDraw,

        SummonBuff,
        BreakBuff,
        SummonEvo,
        SummonRush,
        SummonDamage,
        SummonSkill,
        SummonChangeTribe,
        SummonBanish,
        SummonRecoverPp,
        SummonHeal,

        /// <summary>
        /// PlayoutAttackBonus adds to attack scoring at playout, and the TurnEnd members score
        /// effects that fire as a turn ends; TurnEndDamage, per its comment, holds a damage amount
        /// rather than a bonus.
        /// </summary>
        PlayoutAttackBonus,                 //プレイアウト時のアタック評価加算
        TurnEndDestroy,                     //ターンエンド時の破壊評価加算
        TurnEndBanish,                      //ターンエンド時の除外評価加算
        TurnEndDamage,                      //ターンエンド時のダメージ値
        TurnEndHeal,
        TurnEndSetMaxLife,
        TurnEndDiscard,
        TurnEndBuff,
        TurnEndSubtractCountdown,
        TurnEndToken,
        TurnEndBounce,
        TurnEndBarrier,
        TurnEndAddDeck,
        TurnEndEvo,
        TurnEndDraw,

        ReincarnationSimulation,
        PlayDestroy,
        PlayDamage,
        PlayHeal,
        FanfareHeal,
        PlayBanish,
        FanfareBanish,
        PlayBounce,
        PlaySubtractCountdown,
        FanfareSubtractCountdown,

        AddBaseStats,                       //ステータス上昇ベースに加算する

        AllyClashDamage, //自分のフォロワーが持つ相打ちスキルで相手のリーダーにダメージ

        ActivateTokenEvolution, //リプレイで死亡から蘇生されたが、フィールドにいなかったキャラの進化を行う。状態異常でも蘇生できる。
        RemoveTokenSkill,       //トークンのスキルを使用不可能にするスキル、無印プレイのために作った
        SetTokenLifeToOne,      //トークンの体力を１にする

        CantBeAttacked,                     //攻撃対象にならない
        AttackableClass,                    //攻撃可能
        ClashBuff,                          //相打ちバフ
        PlayptnBaseStatsRate,               //プレイポイントでのステータスアップ(sch)

        LastwordToken,
        AttackByLife,
        AttackToken,
        GiveQuick,
        PuppetAttack,
        NoSkipAttack,
        EvoToken,                           //進化時にトークンスポーンするスキル
        HealDamage,                         //回復を阻害するダメージスキル
        HealBuff,
        HealToken,              //トークンを回復させる
        HealHeal,
        HealEvo,
        TurnEndMetamorphose,
        LastwordBuff,
        FirstEvo,
        LeaveHeal,
        LeaveDamage,
        LeaveBuff,
        GiveSkill,
        GiveBarrier,
        BreakHeal,
        BuffDamage,
        BuffDestroy,
        BounceDamage,
        FanfareDamage,
        PlayBuff,
        FanfareBuff,
        FanfareDestroy,
        FanfareBounce,
        FanfareRecoverAttackableCount,
        FanfareSneak,
        PlaySneak,
        FanfareQuick,
        PlayQuick,
        FanfareRush,
        PlayRush,
        FanfareGuard,
        PlayGuard,
        FanfareDrain,
        PlayDrain,
        FanfareKiller,
        PlayKiller,
        FanfareHandBuff,
        PlayHandBuff,
        FanfareUntouchable,
        PlayUntouchable,
        FanfareForceTargeting,
        ResonanceDamage,
        ResonanceHeal,
        BuffToken,
        PlaySelect,
        FanfareSelect,
        PlayHandSelect,
        FanfareHandSelect,
        PlayRemoveSkill,
        FanfareRemoveSkill,
        PlayMetamorphose,
        FanfareMetamorphose,
        PlayHandMetamorphose,
        FanfareHandMetamorphose,
        PlaySetMaxStatus,
        FanfareSetMaxStatus,
        DamagedBonus,
        DamagedBuff,
        DamagedDamage,
        DamagedToken,
        DamagedHeal,
        DamagedCantUnderAttack,
        OtherDamagedDamage,
        OtherDamagedHeal,
        OtherDamagedSetMaxLife,
        LastwordDestroy,
        BreakDamage,
        LastwordDamage,
        LastwordHeal,
        LastwordMetamorphose,
        LastwordBanish,
        LastwordDraw,
        LastwordAddDeck,
        AttackDamage,
        AttackEvo,
        AttackBreakDamage,
        AttackBreakEvo,
        AttackBreakRecoverPp,
        AttackBreakAttackTwice,
        AfterAttackHeal,
        ClashDamage,
        AfterClashDamage,
        BreakFirst,
        BreakLast,
        ClashSkill,
        RemoveBarrier,
        EvolvedAttackable,
        EvolvedAttackableCount,
        EvolvedSkill,
        EvoDestroy,
        EvoBuff,
        EvoHeal,
        EvoBanish,
        EvoSubtractCountdown,
        EvoRecoverPp,
        EvoSetMaxLife,
        EvoDiscard,
        EvoMetamorphose,
        EvoHandMetamorphose,
        EvoBounce,
        EvoRush,
        EvoQuick,
        EvoGuard,
        EvoBarrier,
        EvoAttackableCount,
        EvoChangeCost,
        EvoHandSelect,
        ClashRemoveSkill,
        CantAttack,
        ForceAttackUnit,
        OtherAttackBuff,
        OtherAttackDamage,
        OtherAttackHeal,
        BattleBonus,
        BattleBonusRate,
        HandPlus,
        Break,
        OtherBreakBonus,
        OtherBanishBonus,
        OtherLeaveBonus,
        MemberBattleBonus,
        MemberBattleBonusRate,
        EnemyBattleBonus,
        EnemyBattleBonusRate,
        BounceBonus,
        BanishBonus,
        CountdownShield,
        RemoveSkill,
        OneMoreLastword,
        BreakDestroy,
        ModifyDamage,
        ModifyHeal,
        LeaveBonus,
        BanishToken,
        RemoveTag,
        ForceBerserk,
        BanishDamage,
        MulliganKeep,
        MulliganChange,
        Necromance,
        EarthRite,
        BurialRite,
        Enhance,
        Accelerate,
        Crystalize,
        ChoiceTransform,
        LastwordReanimate,
        ReanimateBonus,
        ReanimateEvo,
        AddDeck,
        PlayRecoverPP,
        BuffRecoverPP,
        CondChoice,
        EvoChoice,
        PlayChoice,
        FanfareChoice,
        /// <summary>
        /// AttachTag_Start and AttachTag_End bracket the members that attach tags. Because values
        /// are positional, every member declared between them is greater than AttachTag_Start and
        /// less than AttachTag_End, so a range test against the two markers covers exactly this
        /// block. A new attach tag must be placed inside the block to fall in that range.
        /// </summary>
        AttachTag_Start,
        PlayOtherAttachTag,
        AttackAttachTag,
        LastwordAttachTag,
        EvoAttachTag,
        SummonAttachTag,
        AttachStyle,
        BreakAttachTag,
        NecromanceAttachTag,
        TurnStartAttachTag,
        ResonanceAttachTag,
        TurnEndAttachTag,
        HealAttachTag,
        FusionAttachTag,
        PlayAttachTag,
        FanfareAttachTag,
        /// <summary>
        /// AttachTag_End is a marker like AttachTag_Start, not a tag in its own right; the Copy
        /// tags declared after it fall outside the bracketed range.
        /// </summary>
        AttachTag_End,
        PlayCopyTag,
        FanfareCopyTag,
        MetamorphoseToken,
        LeaveToken,
        EvoTokenDraw,
        PlayTokenDraw,
        FanfareTokenDraw,
        PlaySummonHandCard,
        FanfareSummonHandCard,
        PlayDiscard,
        FanfareDiscard,
        DiscardedBonus,
        DiscardedToken,
        DiscardDamage,
        DiscardHeal,
        AllyDiscardBonus,
        /// <summary>
        /// The Emote members tie an emote to play, evolve, attack, destroy and turn end, the same
        /// moments the scoring tags use.
        /// </summary>
        EmoteOnPlay,
        EmoteOnEvo,
        EmoteOnAtk,
        EmoteOnDestroy,
        EmoteOnTurnEnd,

        PlagueCity,             //疫病都市自身が状態異常になり、攻撃ができなくなる

        Fusion,
        FusionBonus,
        BuffRush,
        BuffBarrier,
        BuffHeal,
        BuffBuff,
        BuffEvo,
        BuffDraw,
        GetOn,
        GetOnBanish,
        GetOnDamage,
        GetOffMetamorphose,
        RallyCountPlus,

        //無印アスト専用パターンタグ
        PlayActivateCount,       //プレイ時のカスケード発動回数　
        /// <summary>
        /// This block, which its header comment reserves for one specific pattern, records how many
        /// times a cascade fires, with one member per trigger.
        /// </summary>
        AttackActivateCount,     //アタック時のカスケード発動回数
        ClashActivateCount,      //相打ち時のカスケード発動回数
        BreakActivateCount,      //ブレイク時のカスケード発動回数
        BanishActivateCount,
        DamagedActivateCount,    //ダメージ時のカスケード発動回数
        BuffActivateCounnt,      //バフ時のカスケード発動回数
        TurnEndActivateCount,    //ターン終了時のカスケード発動回数
        HealActivateCount,       //回復時のカスケード発動回数
        NecromanceActivateCount, //手札を入れ替えた時のカスケード発動回数
        EvoActivateCount,        //進化時のカスケード発動回数

        //相手のスポットバーガンディを無効化する
        RemoveAllGuard,

        SetAITribe,

        FanfareSpellboost,
        PlaySpellboost,

        FanfareAddCemetery,
        PlayAddCemetery,
        NecromanceAddCemetery,
        PlayBanAttack,
        FanfareBanAttack,
        PlayIgnoreGuard,
        FanfareIgnoreGuard,
        GenerateTag,
        PlayChangeClass,
        FanfareChangeClass,
        PlayChangeTribe,
        FanfareChangeTribe,
        PlayChangeCost,
        FanfareChangeCost,
        RemoveByDestroy,
        CannotPlay,
        PlayNotBeAttacked,
        FanfareNotBeAttacked,
        PlayAttackableCount,
        FanfareAttackableCount,
        BreakAddStack,
        ChangeInplayImmediateBarrier,
        ChangeInplayImmediateRemoveByBanish,
        ChangeInplayImmediateRemoveByDestroy,
        ChangeInplayCannotPlay,
        EvoSetStatus,
        PlayModifyConsumeEp,
        FanfareModifyConsumeEp,
        PlayEvo,
        FanfareEvo,
        AttackSubtractCountdown,
        MordecaiShieldAndDamage,

        /// <summary>
        /// None sits at the end, so default(AIPlayTagType) is PlayBonus, whose value is zero, not
        /// None. A tag left unset reads as PlayBonus unless code assigns None explicitly.
        /// </summary>
        None,
    }
}
