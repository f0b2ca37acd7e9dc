/*
 * Turn-end script tag that reads a side, a value and an ally-turn flag from its expressions, and
 * estimates how setting a leader's life to the evaluated value shifts threat. CalculateThreaten
 * reads and overwrites the shared status list, so tags evaluated after it in the same pass see the
 * assumed new life.
 */
namespace Wizard
{
    // [setMaxLife s v (true|false) [use_min]]
    /// <summary>
    /// ターン終了時に最大ライフを変更する
    /// </summary>
    public class AITurnEndSetMaxLife :
        AISetMaxLife,
        IAITurnEndArgument
    {
        public bool IsAllyTurn { get; private set; }

        protected override int SIDE_OFFSET
        {
            get { return 3; }
        }
        protected override int VALUE_OFFSET
        {
            get { return 2; }
        }
        /// <summary>
        /// The ally-turn flag is read from the last expression (Count minus 1); the side and value
        /// offsets, 3 and 2, name the two slots before it.
        /// </summary>
        private readonly int IS_ALLY_TURN_OFFSET = 1;

        public AITurnEndSetMaxLife(string text) : base(text) { }
        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);

            IsAllyTurn = TurnEndTagCollection.IsAllyTurn(_exprList, GetType(), _exprList.Count - IS_ALLY_TURN_OFFSET);
        }

        /// <summary>
        /// ライフ変化による脅威度増減計算をする
        /// </summary>
        public float CalculateThreaten(AIVirtualCard tagOwner, ref Tuple<int, int>[] allInplayStatusList)
        {
            AIVirtualCard _selectedClass = null;
            var field = tagOwner.SelfField;
            // Side is relative to the tag owner: ALLY picks the owner's own leader and OPPONENT
            // picks the other one; any other side leaves the selection null and yields 0.
            switch (_side)
            {
                // --------------------------
                // 自分の側
                case AIScriptTokenArgType.ALLY:
                    _selectedClass = (tagOwner.IsAlly) ? field.AllyClass : field.EnemyClass;
                    break;

                // --------------------------
                // 敵の側
                case AIScriptTokenArgType.OPPONENT:
                    _selectedClass = (tagOwner.IsAlly) ? field.EnemyClass : field.AllyClass;
                    break;
            }

            // --------------------------
            // 対象がいない場合は何もしない
            // --------------------------
            if (_selectedClass == null)
            {
                return 0.0f;
            }

            // --------------------------
            // 対象のインデックスを決定
            // --------------------------
            var index = field.CardListSet.BothClassAndInplayCards.IndexOf(_selectedClass);
            // Status entries follow the order of BothClassAndInplayCards; second holds the current
            // life, which an earlier tag in this pass may already have replaced.
            int nowLife = allInplayStatusList[index].second;

            // 死んでいるなら何もしない
            if (nowLife <= 0)
            {
                return 0.0f;
            }

            // 値を算出
            var value = (int)_value.EvalArg(tagOwner, EnemyAI.EmptyPlayPtn, field);

            // 値がマイナスを示している場合は0として扱う
            if (value < 0)
            {
                // An evaluated -3 becomes 0, and that 0 is both evaluated and stored.
                value = 0;
            }

            // 差を脅威度に変換する
            float ret = AILeaderLifeEvaluationUtility.Evaluate(value, nowLife, _selectedClass.IsAlly, tagOwner.IsAlly);

            // 想定の値を格納する
            // これ以降の計算では本来の値は変更されているものとして処理する
            allInplayStatusList[index].second = value;

            // The threat is computed against the life before the change, while the list now holds
            // the new value.
            return ret;
        }

    }
}
