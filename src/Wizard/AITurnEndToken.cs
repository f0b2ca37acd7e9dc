/*
 * Turn-end token tag that parses token IDs, a count, an ally-turn flag and a side from the end of
 * its expression list. It then summons tokens on the virtual field for the owner's side, the other
 * side or both. Threat evaluation ignores token creation, so CalculateThreaten returns 0 and
 * leaves the shared status list untouched.
 */
namespace Wizard
{
    // [token c i n s [use_min/total]]
    /// <summary>
    /// ターン終了時追加での生成
    /// </summary>
    public class AITurnEndToken :
        AICommonTokenArgument,
        IAITurnEndArgument
    {
        private const int IS_ALLY_TURN_OFFSET = 2;
        private const int TOKEN_SIDE_INDEX_OFFSET = 1;

        public bool IsAllyTurn { get; private set; }

        public AIScriptTokenArgType TokenSideType = AIScriptTokenArgType.ALLY;

        // このトークンの設置側に使える戦場側コード
        private static readonly AIScriptTokenArgType[] _legalSideTypes = new AIScriptTokenArgType[]
        {
            AIScriptTokenArgType.ALLY,
            AIScriptTokenArgType.OPPONENT,
            AIScriptTokenArgType.BOTH
        };

        protected override int TOKEN_COUNT_INDEX_OFFSET
        {
            get { return 3; }
        }
        protected override int ArgumentCountLimitMin
        {
            get { return 4; }
        }

        public AITurnEndToken(string text) : base(text) { }
        protected override void InitializeTokenParameter()
        {
            // Positions count back from the end. With five expressions the count is at index 2,
            // the ally-turn flag at 3 and the side at 4, and token IDs are read from
            // GetTokenIdStartIndex up to the count index.
            var tokenCountIndex = _exprList.Count - TOKEN_COUNT_INDEX_OFFSET;
            var tokenSideIndex = _exprList.Count - TOKEN_SIDE_INDEX_OFFSET;
            // Evaluates to Count minus 2, the slot between the count and the side.
            var argumentIndex = _exprList.Count - TOKEN_SIDE_INDEX_OFFSET - 1;

            InitializeTokenIdList(GetTokenIdStartIndex(), tokenCountIndex);

            tokenCount = _exprList[tokenCountIndex];

            // Only ALLY, OPPONENT and BOTH are accepted as side codes here.
            SideType = AIPlayTagInitializingUtility.CreateSingleArgType(_exprList[tokenSideIndex], _legalSideTypes);

            IsAllyTurn = TurnEndTagCollection.IsAllyTurn(_exprList, GetType(), argumentIndex);
        }

        public override void Execute(AIVirtualCard tagOwner, AIVirtualField field, System.Collections.Generic.List<int> playPtn, AISituationInfo situation = null)
        {
            // 設置するトークンのIDを限定するかを所持者に従い設定する
            System.Collections.Generic.List<int> tokenIds = GetTokenIds(tagOwner, playPtn, situation);
            // When no token IDs are available, nothing is summoned on either side.
            if (tokenIds == null)
            {
                return;
            }

            // 陣営に対して設置行為を行う
            bool isTagOwnerAlly = tagOwner.IsAlly;
            // The last argument selects the absolute side: the owner's IsAlly means its own side
            // and the negation means the other side. BOTH summons the same IDs on the owner's side
            // first, then on the opposing side.
            switch (SideType)
            {
                case AIScriptTokenArgType.BOTH:
                    var opponetIsAlly = !isTagOwnerAlly;
                    AISummonTokenUtility.SummonTokenOnVirtualField(tokenIds, tagOwner, field, situation, isTagOwnerAlly);
                    AISummonTokenUtility.SummonTokenOnVirtualField(tokenIds, tagOwner, field, situation, opponetIsAlly);
                    break;

                case AIScriptTokenArgType.ALLY:
                    AISummonTokenUtility.SummonTokenOnVirtualField(tokenIds, tagOwner, field, situation, isTagOwnerAlly);
                    break;

                case AIScriptTokenArgType.OPPONENT:
                    AISummonTokenUtility.SummonTokenOnVirtualField(tokenIds, tagOwner, field, situation, !isTagOwnerAlly);
                    break;
            }
        }

        /// <summary>
        /// 盤面情報の評価をする
        /// 
        /// 脅威度
        /// トークン生成による脅威度の変化は計算しない
        /// </summary>
        public float CalculateThreaten(AIVirtualCard tagOwner, ref Tuple<int, int>[] allInplayStatusList)
        {
            return 0;
        }

    }
}
