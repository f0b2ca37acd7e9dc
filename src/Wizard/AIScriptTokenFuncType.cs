/*
 * Names the functions a script token can refer to. Counters readable at any time come first
 * (members, hand, deck, plays, evolutions). EVAL_ entries follow, estimating the outcome of
 * targeted, random or all-target effects. Stat and math helpers such as LIFE, ATTACK, POW,
 * CEILING, FLOOR and RANDOM come next, mixed with IS_ predicates and history counts. NONE is last,
 * so its value depends on every member above it.
 */
namespace Wizard
{
    /// <summary>
    /// Values are implicit, so adding a function directly above NONE leaves earlier values
    /// unchanged; default(AIScriptTokenFuncType) is MEMBER_COUNT, not NONE.
    /// </summary>
    public enum AIScriptTokenFuncType
    {
        //常時
        MEMBER_COUNT,
        HAND_COUNT,
        DECK_COUNT,
        INPLAY_COUNT,
        PLAYOUT_ATTACKER_COUNT,

        BEFORE_PLAYPTN_COUNT,

        PLAY_TOKEN_COUNT,
        EVO_COUNT_IN_GAME,

        //sync処理
        EVAL_TARGETING_DAMAGE,
        EVAL_TARGETING_AND_RANDOM_MULTI_DAMAGE,
        EVAL_TARGETING_DESTROY,     //破壊　他スキル発動者不可
        EVAL_TARGETING_OTHER_DESTROY,
        EVAL_TARGETING_MULTI_DESTROY,
        EVAL_TARGETING_BOUNCE,
        EVAL_TARGETING_BANISH,
        EVAL_TARGETING_HEAL,
        EVAL_TARGETING_METAMORPHOSE,
        EVAL_TARGETING_BUFF,

        /// <summary>
        /// Per its comment, EVAL_ECHO_DAMAGE takes 0 for no echo and 1 for echo, while 2 gives the
        /// average of both damage values under echo.
        /// </summary>
        EVAL_ECHO_DAMAGE,   //エコー0なし 1あり 2エコーの際の双方ダメージ値の平均値
        EVAL_ALL_DAMAGE,
        /// <summary>
        /// Per its comment, EVAL_ALL_DESTROY falls back by target: destructible ones are destroyed,
        /// ones that cannot be attacked are banished, and ones that are neither are reduced.
        /// </summary>
        EVAL_ALL_DESTROY,   //破壊可能：破壊　攻撃対象不可：除外　どちらも不可：軽減　ありなし
        EVAL_ALL_BOUNCE,
        EVAL_ALL_METAMORPHOSE,
        EVAL_ALL_BUFF,
        EVAL_RANDOM_BUFF,

        EVAL_ALL_HEAL,

        EVAL_ALL_BANISH,
        EVAL_RANDOM_DESTROY,
        EVAL_RANDOM_BANISH,
        EVAL_RANDOM_METAMORPHOSE,

        EVAL_LEADER_DAMAGE,
        EVAL_RANDOM_BOUNCE,
        EVAL_LEADER_HEAL,
        EVAL_RANDOM_MULTI_DAMAGE,   //毎回抽選　抽選済みの対象に当たる可能性はミスを利用しない限り無し
        EVAL_RANDOM_MULTI_SELECT_DAMAGE,

        EVAL_INSTANT_ATTACK,

        EVAL_RUSH,  //速攻系の攻撃はやらない
        EVAL_REANIMATE,

        EVAL_OLDEST_DAMAGE,

        EVAL_ALL_MULTI_DAMAGE,

        //スキル発動
        FORCED_EXCHANGE,                //デッキ枚数は非対応

        LIFE,
        ATTACK,
        POW,
        CEILING,
        FLOOR,

        EVAL_CHANT_COUNT_CHANGE,
        EVAL_CHANT_COUNT_CHANGE_ALL,

        IS_CLASH_TARGET,
        IS_ATTACK_TARGET,
        IS_SELECTED_TARGET,
        IS_NEXT_PLAY,

        DECK_NAME_COUNT,
        BROKEN_COUNT,
        BROKEN_NAME_COUNT,

        BROKEN_COST_SUM,

        LEAVE_NAME_COUNT,

        DESTROYED_COUNT,

        IS_TRIBE,

        SKILL_COUNT_FROM_ID, //ステータス加算用

        TAG_COUNT_FROM_ID,

        PLAYED_COUNT, //プレイ回数

        PLAYED_COUNT_IN_GAME,

        RANDOM, //ランダム生成

        IS_REANIMATE,
        DAMAGE_COUNT,
        HEAL_COUNT,
        TOTAL_DAMAGE,

        FUSION_COUNT, //プレイヤーの連結合成回数
        NOW_FUSION_COUNT, //連結バトル数

        IS_SKILL_OCCURRED,

        SKILL_ACTIVATE_COUNT,

        HAND_MAX_ATTACK,

        DECK_MAX_COST,

        INPLAY_LARGEST_LIFE,    //盤面で一番体力が多いフォロワーの体力を割合で
        LEADER_MAX_LIFE,        //リーダーの最大体力

        FIXED_GENERIC_VALUE,    //clampされた値を設定できるようにする　決まった値になる

        IS_DISCARD_TARGET,
        DISCARD_COUNT,

        BOUNCE_COUNT,

        //エモーション再生回数
        EMOTE_PLAY_COUNT,

        //ドロー回数
        DRAW_COUNT,

        MEMBER_MAX_ATK,

        IS_BURIAL_RITE,
        BURIAL_COUNT,

        RESONANCE_START_COUNT,

        SUMMON_COUNT,

        BUFF_COUNT,

        IS_HOLDING_BATTLE_SKILL,
        IS_LEADER_HOLDING_BATTLE_SKILL,

        //スキル内ステータススタック記録
        STACK_COUNT,

        LEAVE_COUNT,
        OWN_DESTROY_COUNT,   //自分の破壊にのみ反応

        IS_SELECTABLE,
        IS_ENEMY_AI_ID,

        ADD_HAND_COUNT,
        BANISHED_THIS_TURN_COUNT,
        BASE_COST,
        RECEIVED_DAMAGE_SUM,

        IS_PLAYER_CHARA_ID,

        NONE
    }
}
