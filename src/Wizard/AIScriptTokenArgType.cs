namespace Wizard
{
    /// <summary>
    /// Values run sequentially from 0 up to SELECT_LOGIC_TYPE_END, then jump to 1001; appending
    /// before LIFE_INF must stay well under 1001 or values will collide.
    /// </summary>
    public enum AIScriptTokenArgType
    {
        //定数要素
        NONE,

        //タグ種別
        LEGION,  //軍団
        LORD,  //ロード
        WHITE_RITUAL,  //白の儀式
        ARTIFACT,  //アーティファクト

        MANARIA,  //マナリア
        MACHINE,  //マシーン
        FOOD,  //フード
        LEVIN,  //レヴィン
        NATURE, //ネイチャー

        LOOT,  //ルート

        //本
        BANQUET,
        HERO,  //ヒーロー
        ARMED,  //アームド

        //カードタイプ共通
        ALL,

        CLASS,

        //カードタイプ：スペル
        SPELL,
        ALL_SPELLBOOST,

        //カードタイプ：ビルド
        FIELD,          //フィールドの状態
        CHANT_FIELD,    //詠唱状態

        //カードタイプ：プレイヤー
        ALLY_CLASS,      //自分のクラス「フィールドカウントの効果に入っている物は除く」

        //クラス
        ENEMY_CLASS,     //相手のクラス「フィールドカウントの効果に入っている物は除く」

        ACCELERATE,      //加速
        CRYSTALIZE,      //水晶化
        LASTWORD,        //ラストワード付き

        //自軍特有スキル　ここから
        KILLER,          //キラー
        SNEAK,           //潜伏
        MEDUSA,          //メドゥーサ
        QUICK,           //疾走
        RUSH,            //速攻
        DRAIN,           //ドレイン
        GUARD,           //守護
        NOT_BE_ATTACKED, //攻撃対象にならない
        UNION_BURST,
        //自軍特有スキル　ここまで

        //共通 ここから
        CRYSTALIZE_HOLDER, //クリスタライズ状態

        DESTRUCTIBLE,   //破壊可能
        UNTOUCHABLE,     //アンタッチャブル
        FORCE_TARGETING, //フォーストゥゲティング

        NO_SKILL, //スキルなし
        //共通 ここまで

        DAMAGE_CLIP,
        DAMAGE_CUT,  //ダメージ半減

        ALL_DAMAGE,

        ATTACK_DAMAGE,
        SPELL_DAMAGE,
        SKILL_DAMAGE,

        ELF, //種族
        ROYAL,
        WITCH,
        DRAGON,
        NECROMANCER,
        VAMPIRE,
        BISHOP,
        NEMESIS,

        WHEN_PLAY,           //出たとき
        WHEN_DESTROY,    //破壊されたとき
        WHEN_ATTACK,      //アタックして互角以上なら出てくる物
        WHEN_CLASH,       //相打ちしたときだけ出てくる物
        WHEN_DAMAGED,    //ダメージを受けたとき
        WHEN_EVO,             //進化後
        WHEN_TURNEND,//ターン終了時
        WHEN_SUMMON,    //召喚時

        WHEN_LASTWORD,       //ラストワード
        WHEN_NECROMANCE,     //ネクロマンス
        WHEN_HEAL,           //回復時
        WHEN_ATTACH,         //タグをつけられた時
        WHEN_LEAVE,

        FIRST_TURN, //プレイ一ターン目
        EVOLVED,             //進化したか
        ATTACKABLE,          //攻撃できる状態か
        CANT_ATTACK,         //攻撃できない状態か

        PREVIOUS_TURN_ATTACKED, // 前のターンにアタックしたか

        CONSUME_EP_ZERO,

        /// <summary>
        /// AI_FILTER_INITIAL_START and AI_FILTER_INITIAL_END bracket the basic target filters from
        /// ALLY to REAL_SKILL_TARGET; new basic filters go between them.
        /// </summary>
        AI_FILTER_INITIAL_START,

        //基本　ここから
        ALLY,
        OPPONENT,
        BOTH,

        SELF,
        SUMMON_FOLLOWER,     //召喚されたフォロワー
        CLASH_TARGET,        //相打ちの相手
        ATTACKER,            //攻撃者
        EVOLVER,             //進化者
        PLAYED_CARD,         //プレイされたカード
        SELECTED_TARGET,     //自分で選択対象にしたもの
        SECOND_SELECTED_TARGET,     //自分で2番目に選択対象にしたもの
        SELECTED_TARGET_SIDE,
        TRIGGER,             //発火源
        REAL_SKILL_TARGET,   //対象になっている物のすべてのスキル対象
        //基本　ここまで
        AI_FILTER_INITIAL_END,

        OTHER_FOLLOWER,      //自分以外のフォロワー

        MIN_ATTACK,
        MAX_ATTACK,
        MIN_COST,
        MAX_COST,
        ALLY_AMULET,

        FOLLOWER_AND_AMULET,

        BANISHED_TARGET,

        FOLLOWER,           //プレイヤータグフィルター

        FOLLOWER_CARD_TYPE, //フォロワーのカードタイプ

        AMULET,              //アミュレットタグ

        NOT_COUNTDOWN_AMULET,  //カウントダウン以外のアミュレット

        DAMAGED_FOLLOWER,    //ダメージを受けたフォロワー

        NO_DAMAGED_FOLLOWER, //ダメージを受けていないフォロワー

        EVOLVED_FOLLOWER,            //進化したフォロワー

        BUFFED_FOLLOWER,             //バフのかかったフォロワー

        BUFFED_FOLLOWER_CARD_TYPE,  //バフのかかったフォロワーのタイプ

        NEUTRAL,         //中立

        CHILDREN_TOKEN,  //チルドレントークン

        //選択式　ここから
        SELECTED_TARGET_ID, //選択対象の指定
        //選択式カードでの選択方式　主にAI用ディレクティブ
        RANDOM_SELECT,          //ランダム選択
        ALL_SELECT,             //選択不能　
        TARGET_SELECT,          //生成時の対象指定というより、rate計算時の対象指定としての方が挙動が近かった
        RANDOM_MULTI_SELECT,    //毎回変わる選択肢
        SECOND_TARGET_SELECT,   //最初の選択が固定　セカンドがスキル対象
        REVERSE_TARGET,
        FIRST_SELECT,
        //選択式　ここまで

        DESTROY,                //破壊方法
        TOKEN_DRAW,             //ドローによるデッキの最後にカードを加える


        //期間
        TEMP,
        PERM,

        COST_ADD,
        COST_SET,

        TURN,
        GAME,

        ATTACKER_TOTAL_ATTACK,
        TARGET_ID,
        USE_MIN,

        IGNORE_IN_BATTLE,
        IGNORE_IN_FUSION,
        IN_HAND,
        IN_PLAY,

        LAST_DRAW_CARD, //GimmicFilter

        //決定方法
        NEWER,
        OLDEST_FOLLOWER,

        PLAY_DISCARD,

        PLAYED,
        PLAYPTN,

        BEFORE_PLAYPTN,
        NOW,

        AI_TRIBE, //眷属

        //selectlogic用
        CANDIDATE,  //スキルを当てることができる対象

        /// <summary>
        /// SELECT_LOGIC_TYPE_BEGIN and SELECT_LOGIC_TYPE_END bracket the selection logics; the
        /// markers themselves are not logics.
        /// </summary>
        SELECT_LOGIC_TYPE_BEGIN, //選択ロジック　ここから
	    DEFAULT_LOGIC,
        DESTROY_LOGIC,
        DAMAGE_LOGIC,
        BANISH_LOGIC,
        BOUNCE_LOGIC,
        METAMORPHOSE_LOGIC,
        MAX_ATTACK_LOGIC,
        TYRANT_ORDER_LOGIC,
        REVERSE_DISCARD_LOGIC,
        SELECT_LOGIC_TYPE_END, //選択ロジック　ここまで

        /// <summary>
        /// Comparison arguments are numbered explicitly from 1001, so inserting members above them
        /// does not move these values.
        /// </summary>
        LIFE_INF = 1001,
        ATK_INF = 1002,
        COST_INF = 1003,
        BASE_COST_INF = 1004,
        LIFE_SUP = 1005,
        ATK_SUP = 1006,
        COST_SUP = 1007,
        BASE_COST_SUP = 1008,
        ATK_EQL = 1009,
        LIFE_EQL = 1010,
        COST_EQL = 1011,
        BASE_COST_EQL = 1012,
        COUNTDOWN_EQL = 1013,
        PLAY_COUNT_EQL = 1014,
    }
}
