/*
 * Handles a token-summoning argument that fires when a card is banished. The expressions before
 * the first token-id argument become Filters. The token ids follow them, and the token count is
 * read at a fixed offset from the end. Execute runs only on a banish trigger whose banished card
 * passes Filters. It then summons up to the evaluated count of tokens onto the virtual field for
 * the owner's side.
 */
namespace Wizard
{
    // ファミリー：[退去型TOKEN召喚]
    public class AIBanishToken : AICommonTokenArgument
    {
        public System.Collections.Generic.List<AIScriptTokenBase> Filters { get; private set; }

        protected override int ArgumentCountLimitMin
        {
            get
            {
                return 3;
            }
        }

        public AIBanishToken(string text) : base(text)
        {
        }

        protected override void InitializeTokenParameter()
        {
            int tokenIdStartIndex = GetTokenIdStartIndex();
            // GetRange(0, n) takes the first n expressions as filters. For example, a token-id
            // start index of 2 makes expressions 0 and 1 the filters.
            Filters = GetFilters(_exprList.GetRange(0, tokenIdStartIndex));
            
            // This index is counted back from the end of _exprList, so the token ids occupy the
            // range between the start index and this index.
            int tokenCountIndex = _exprList.Count - TOKEN_COUNT_INDEX_OFFSET;
            InitializeTokenIdList(tokenIdStartIndex, tokenCountIndex);
            tokenCount = _exprList[tokenCountIndex];
        }

        public void Execute(AIVirtualCard tagOwner, AIVirtualCard banishedCard, AIVirtualField field, System.Collections.Generic.List<int> playPtn, AISituationInfo situation)
        {
            // TRIGGER：退去時以外はリターン
            if(!situation.IsBanishTrigger()) return;
            
            // 対象フィルタリング
            if(!AIFilteringUtility.CheckMatchTargetFiltering(banishedCard, null, Filters, playPtn, tagOwner, situation)) return;

            System.Collections.Generic.List<int> tokenIds = GetTokenIds(tagOwner, playPtn, situation);
            if (tokenIds == null || tokenIds.Count <= 0) return;
            
            int tokenCount_I = (int)tokenCount.EvalArg(tagOwner, playPtn, field, situation);
            if(tokenCount_I <= 0) return;

            System.Collections.Generic.List<int> targets = new System.Collections.Generic.List<int>();
            // The loop takes ids from the front of the list, at most tokenCount_I of them. For
            // example, ids [a, b, c] with a count of 2 gives [a, b]. A count of 5 takes all three
            // ids, because no id is repeated.
            for(int i = 0;i < tokenIds.Count;i++)
            {
                targets.Add(tokenIds[i]);
                tokenCount_I--;
                if(tokenCount_I <= 0) break;
            }

            // シミュ上TOKEN召喚
            AISummonTokenUtility.SummonTokenOnVirtualField(targets, tagOwner, field, situation, tagOwner.IsAlly);
        }

        protected override bool IsTokenIdArgument(AIScriptTokenBase token)
        {
            AIScriptArgumentToken argToken = token as AIScriptArgumentToken;
            // A BANISHED_TARGET argument also marks the start of the token-id section. Every other
            // token falls back to the base rule.
            if(argToken != null
            && argToken.ArgumentType == AIScriptTokenArgType.BANISHED_TARGET)
            {
                return true;
            }

            return base.IsTokenIdArgument(token);
        }

        protected override int GetTokenIdStartIndex()
        {
            int result = -1;
            
            // The search starts at index 1, so expression 0 can never be the token-id start. Only
            // the first token of each expression is inspected.
            for(int i = 1;i < _exprList.Count;i++)
            {
                AIScriptTokenBase token = _exprList[i].TokenList[0];
                if(IsTokenIdArgument(token))
                {
                    result = i;
                    break;
                }
            }
            
            // No match leaves the result at -1, and parsing fails with an exception.
            if(result <= 0)
            {
                throw new System.Exception("AIBanishToken.GetTokenIdStartIndex() error!! cannot find tokenIdStartIndex!!!!!");
            }

            return result;
        }
    }
}
