/*
 * Names the variables an AI script can read, each standing for a value from the current game
 * state. These include turn and countdown, spell boost and field space, and the strongest and
 * weakest attack on each side. Hand, deck, grave, PP and EP counts follow, then the owner's own
 * stats and a long run of IS_ flags. NONE comes first, so it has value zero and is the default.
 */
namespace Wizard
{
	public enum AIScriptTokenVariableType
    {
        //スクリプトで使用する変数タグ
        NONE,
        NOW_TURN,
        COUNTDOWN,
        REINCARNATION_MAX,
        SPELLBOOST,
        FIELD_SPACE,         // 自分のフィールドの空き容量
        ALLY_UNIT_MIN,       // 自分のフィールドにいる最も弱いフォロワーのATK
        ALLY_UNIT_MAX,       // 自分のフィールドにいる最も強いフォロワーのATK
        ALLY_ATTACKABLE_ATK_MAX,      // 自分のフィールドにいる最も強いフォロワーのATK(攻撃宣言可能)
        ALLY_NON_ATTACKABLE_ATK_MAX,  // 自分のフィールドにいる最も強いフォロワーのATK(攻撃宣言不可)
        ALLY_MAX_ATTACKABLE_LIFE,     // 自分のフィールドにいる最も強いフォロワーのLIFE(攻撃宣言可能)
        ENEMY_UNIT_MIN,      // 相手のフィールドにいる最も弱いフォロワーのATK
        ENEMY_UNIT_MAX,      // 相手のフィールドにいる最も強いフォロワーのATK
        HAND_COUNT_E,
        DECK_COUNT_E,
        PLAYPTN_COUNT,
        PLAYPTN_TOTAL_SPACE,

        //キルカウンター
        MEMBER_MAX_LIFE,
        MEMBER_ATK_SUM,
        MEMBER_LIFE_SUM,
        INPLAY_ATTACK_SUM_TO_LEADER,     //盤面にいる自身が攻撃できるすべてのフォロワーに自身の攻撃数分でリーダーを攻撃し与えるトータルダメージ量
        ATTACK_TARGET_ATK_MAX,

        SUMMON_DRUNKEN_ATK_MAX,

        ENEMY_MIN_ATK,
        ENEMY_MAX_ATK,
        ENEMY_ATK_SUM,

        ALLY_INPLAY_MAX_ATK,

        //墓場
        GRAVE_COUNT,

        ALLY_MAX_PP,
        ENEMY_MAX_PP,

        REST_PP,

        //次ターン余り想定pp(プレイ評価用専用計算速度を落としたくないので)
        NOW_REST_PP,

        //EPの残量
        ALLY_EP,
        ENEMY_EP,

        //自身のステータス
        OWN_ATK,
        OWN_LIFE,
        OWN_COST,
        OWN_BASE_ATK,
        OWN_BASE_LIFE,

        KILLER_ATTACK_VALUE,

        ENHANCE_COST,
        ACCELERATE_COST,
        CHOICE_TRANSFORM_COST,
        BASE_SKILL_COUNT,

        //トータル体力とトータル攻撃力ではないステータス類
        LAST_LIFE,        //最後の１体のフォロワーの体力
        /// <summary>
        /// Per their comments, LEADER_DEF_LIFE and LEADER_CURRENT_LIFE are the base and the current
        /// leader life, and both feed a buff filter.
        /// </summary>
        LEADER_DEF_LIFE, //-------------------基礎体力・体力     //バフフィルター
        LEADER_CURRENT_LIFE,    //-------------------現在の体力 //バフフィルター

        //攻撃回数
        MAX_ATTACKABLE_COUNT, //可能攻撃回数

        HAND_MIN_COST,
        HAND_MAX_COST,

        UNION_BURST_COUNT, //-------------------連結数
        CONSUME_EP,        //-------------------消費EP

        LAST_HEAL_AMOUNT,

        JUST_BEFORE_TURN_DAMAGE,

        //行動力を操作した回数
        RALLY_COUNT,
        //スカイボウンドアートが使用された回数
        SKYBOUND_ART_COUNT,
        //スーパースカイボウンドアートが使用された回数
        SUPER_SKYBOUND_ART_COUNT,

        USED_EP_COUNT,
        USED_PP_COUNT,

        EARTH_RITE_COUNT,
        NECROMANCE_COUNT,

        USED_STACK_COUNT, //スキル内ステータススタック使用回数

        IS_EVO_TURN,
        IS_ABLE_EVO,

        /// <summary>
        /// IS_F_ADV and IS_F_DISADV split an evolve turn by EP, two or more against one or less, so
        /// together they cover every EP count on such a turn.
        /// </summary>
        IS_F_ADV, //進化ターン＋EP２以上
        IS_F_DISADV, //進化ターン＋EP１以下


        IS_AWAKE,
        IS_BERSERK,
        /// <summary>
        /// IS_TO_BE_BERSERK, like IS_TO_BE_RESONANCE below, looks ahead to the next continue check,
        /// while IS_BERSERK and IS_RESONANCE report the present state.
        /// </summary>
        IS_TO_BE_BERSERK, //次のContinure確認時に暴走状態ならtrue

        IS_ON_FIELD,
        IS_IN_HAND,
        IS_IN_PLAYPTN,

        IS_OWNER_TURN,

        IS_ALLY,
        IS_ENEMY,

        /// <summary>
        /// Per its comment, IS_ALLY_FIRST counts from the AI's own side, with the defending side as
        /// one.
        /// </summary>
        IS_ALLY_FIRST, //自分から数えて防御側が1

        IS_SNEAK,
        IS_MEDUSA,
        IS_KILLER,
        IS_EVOLVED,

        IS_GUARD,
        IS_RUSH,

        IS_PLAYOUT_ATTACKER,

        IS_ENHANCED,
        IS_ACCELERATE,
        IS_CRYSTALIZE,

        IS_ATTACK_LEADER,

        IS_FANFARE,
        IS_SKILL_REMOVED,

        IS_BARBAROSSA,

        IS_RESONANCE,
        IS_TO_BE_RESONANCE, //次のContinure確認時にレゾナンス状態ならtrue

        IS_LETHAL,  //ターンスタート時または退魔開始時リーサル状態だったら真

        IS_USED_EVO,

        IS_FIRST_TURN, //プレイヤーの最初のターンならば真
        IS_FIRST_TARGET_SELECTED,

        IS_DAMAGED,

        IS_DELAY_HEAL,

        IS_NOT_ATTACK_YET,

        /// <summary>
        /// Per its comment, IS_EVOLVING stays true until all evolve processing, its presentation
        /// included, has ended.
        /// </summary>
        IS_EVOLVING, //進化の全処理（進化演出含む）の終了まで判定する

        IS_LEADER,

        IS_GET_ON,

        IS_SKILL_SUMMONED, //スキルで召喚されたかを知りたい時に使う

        IS_UNTOUCHABLE,
        IS_FORCE_TARGETING,

        IS_QUICK,
    }
}
