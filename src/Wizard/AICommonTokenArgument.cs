/*
 * Summons token cards onto the virtual field for the owner's side. The token id expressions run
 * from GetTokenIdStartIndex up to, but not including, the count expression. The count expression
 * sits TOKEN_COUNT_INDEX_OFFSET from the end. InitExpressions splits _exprList into these two
 * parts, GetTokenIds resolves the ids and repeats them by the count, and Execute passes the result
 * to the summon utility. Subclasses can shift the layout by overriding the offset, the start index
 * and the minimum argument count.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class AICommonTokenArgument : AIScriptArgumentExpressions
    {
        protected List<AIPolishConvertedExpression> tokenIdList;
        protected AIPolishConvertedExpression tokenCount;
        /// <summary>
        /// An ID token with this value is skipped rather than summoned.
        /// </summary>
        private const int INVALID_TOKEN_ID = -1;

        /// <summary>
        /// IsTokenAlly treats every value except OPPONENT as the ally side.
        /// </summary>
        public AIScriptTokenArgType SideType { get; protected set; }

        protected virtual int TOKEN_COUNT_INDEX_OFFSET
        {
            get { return 1; }
        }

        protected virtual int ArgumentCountLimitMin
        {
            get { return 2; }
        }

        public AICommonTokenArgument(string text) : base(text)
        {
        }

        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);
            // With fewer than ArgumentCountLimitMin expressions, tokenCount and tokenIdList are
            // left unassigned.
            if (_exprList.Count < ArgumentCountLimitMin)
            {
                return;
            }

            InitializeTokenParameter();
        }

        protected virtual void InitializeTokenParameter()
        {
            // For example, with 3 expressions and an offset of 1, the count is at index 2 and the
            // id expressions are indexes 0 and 1.
            int tokenCountIndex = _exprList.Count - TOKEN_COUNT_INDEX_OFFSET;
            tokenCount = _exprList[tokenCountIndex];
            InitializeTokenIdList(GetTokenIdStartIndex(), tokenCountIndex);
        }

        public override void Execute(AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn,
            AISituationInfo situation = null)
        {
            List<int> tokenIds = GetTokenIds(tagOwner, playPtn, situation);
            // When no ids resolve, nothing is summoned.
            if (tokenIds != null && 0 < tokenIds.Count)
            {
                AISummonTokenUtility.SummonTokenOnVirtualField(tokenIds, tagOwner, field, situation,
                    tagOwner.IsAlly);
            }
        }

        public List<int> GetTokenIds(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation = null)
        {
            List<int> rtn = new List<int>();
            AIVirtualField ownerField = tagOwner.SelfField;
            List<int> idList = null;
            int count;
            // Only the first token of each id expression is inspected. ID tokens are appended to
            // idList. An ARG token replaces idList with its resolved list and discards any ids
            // gathered before it.
            for (int i = 0; i < tokenIdList.Count; i++)
            {
                AIScriptTokenBase token = tokenIdList[i].TokenList[0];
                if (token.Type == AIScriptTokenType.ID)
                {
                    int id = ((AIScriptIDToken) token).ID;
                    if (id != INVALID_TOKEN_ID)
                    {
                        idList = AIParamQuery.AddElementToList(id, idList);
                    }
                }
                else if (token.Type == AIScriptTokenType.ARG)
                {
                    AIScriptTokenArgType argType = ((AIScriptArgumentToken) token).ArgumentType;
                    idList = GetTokenIdListFromArgument(argType, tagOwner, situation);
                }
            }

            // An empty result returns before the count expression is evaluated.
            if (idList == null || idList.Count <= 0)
            {
                return rtn;
            }

            // The count is evaluated against the owner's SelfField, not a field passed in by the
            // caller. The whole id list is repeated count times. For example, ids [A, B] with
            // count 2 give [A, B, A, B], and a count of 0 or less gives an empty list.
            count = (int) tokenCount.EvalArg(tagOwner, playPtn, ownerField, situation);
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < idList.Count; j++)
                {
                    rtn.Add(idList[j]);
                }
            }

            return rtn;
        }

        public int GetTokenCount(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
        {
            return (int) tokenCount.EvalArg(tagOwner, playPtn, tagOwner.SelfField, situation);
        }

        /// <summary>
        /// SELF yields the owner's BaseId. SELECTED_TARGET yields the situation's target ids.
        /// BANISHED_TARGET yields the trigger card's BaseId, but only for a banish trigger with a
        /// current trigger card. Every other case, or a null situation, yields null.
        /// </summary>
        private List<int> GetTokenIdListFromArgument(AIScriptTokenArgType argType, AIVirtualCard tagOwner,
            AISituationInfo situation)
        {
            List<int> rtn = null;
            switch (argType)
            {
                case AIScriptTokenArgType.SELF:
                    rtn = AIParamQuery.AddElementToList(tagOwner.BaseId, rtn);
                    break;
                case AIScriptTokenArgType.SELECTED_TARGET:
                    if (situation != null)
                    {
                        rtn = situation.GetTargetIdList();
                    }

                    break;
                case AIScriptTokenArgType.BANISHED_TARGET:
                    if (situation != null && situation.IsBanishTrigger())
                    {
                        AIVirtualCard trigger = situation.GetCurrentTriggerCard();
                        if(trigger != null)
                        {
                            rtn = AIParamQuery.AddElementToList(trigger.BaseId, rtn);
                        }
                    }

                    break;
            }

            return rtn;
        }

        /// <summary>
        /// Accepts ID tokens and the SELF, SELECTED_TARGET and SECOND_SELECTED_TARGET argument
        /// tokens. Every other token returns false.
        /// </summary>
        protected virtual bool IsTokenIdArgument(AIScriptTokenBase token)
        {
            if (token.Type == AIScriptTokenType.ID)
            {
                return true;
            }

            if (token.Type == AIScriptTokenType.ARG)
            {
                AIScriptTokenArgType type = ((AIScriptArgumentToken) token).ArgumentType;
                switch (type)
                {
                    case AIScriptTokenArgType.SELF:
                    case AIScriptTokenArgType.SELECTED_TARGET:
                    case AIScriptTokenArgType.SECOND_SELECTED_TARGET:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns null: a token summon refers to no other in-play card ids.
        /// </summary>
        public override List<int> GetReferringOtherInplayIds()
        {
            return null;
        }

        public bool IsTokenAlly()
        {
            if (SideType == AIScriptTokenArgType.OPPONENT)
            {
                return false;
            }
            return true;
        }
        
        //tokenIdListのクリアとstartIndex以上かつendIndex未満の範囲を追加する
        protected void InitializeTokenIdList(int startIndex, int endIndex)
        {
            // Building a new list on each call means repeated initialization does not accumulate
            // entries.
            tokenIdList = new List<AIPolishConvertedExpression>();
            for (int i = startIndex; i < endIndex; i++)
            {
                tokenIdList.Add(_exprList[i]);
            }
        }

        /// <summary>
        /// The default 0 means id expressions start at the first argument. Subclasses with leading
        /// arguments of another kind return a later index.
        /// </summary>
        protected virtual int GetTokenIdStartIndex()
        {
            return 0;
        }
    }



}
