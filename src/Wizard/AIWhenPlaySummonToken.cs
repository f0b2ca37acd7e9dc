/*
 * Models a play-time tag that summons tokens on the virtual field. It parses its expression list
 * from the end: an optional side argument, then a select count, then filters, with any leading
 * expressions before the first filter set used as trigger conditions. At run time the trigger is
 * checked first. Token IDs are then gathered from literal ID filters or from cards matched by
 * argument filters, split into ally and opponent lists, and repeated select-count times. Execute
 * passes both lists to AISummonTokenUtility, one for each side.
 */
using System;
using System.Collections.Generic;

namespace Wizard
{
    public class AIWhenPlaySummonToken : AIWhenPlayTagArgument
    {
        /// <summary>
        /// Conditions on the acting card, checked against the ally hand. When the expressions have
        /// no leading trigger part, InitializeFilter sets this to a single SELF argument.
        /// </summary>
        public List<AIScriptTokenBase> TriggerFilterList; 

        /// <summary>
        /// Which side receives tokens: ALLY, OPPONENT or SELECTED_TARGET_SIDE when the last
        /// expression names one, otherwise ALLY.
        /// </summary>
        private AIScriptTokenArgType _side;
        /// <summary>
        /// 1 when the last expression was taken as the side argument, else 0; it shifts where the
        /// select count and filters are read from.
        /// </summary>
        private int _sideIndexOffset;

        protected override bool _isSelectCountImplemented
        {
            get { return true; }
        }

        protected override int SELECT_TYPE_OFFSET
        {
            get { return -1; }
        }

        protected override int NON_FILTER_FIRST_OFFSET
        {
            // Number of trailing expressions that are not filters: the select-count block plus the
            // side argument when present.
            get { return SELECT_COUNT_OFFSET + _sideIndexOffset; }
        }


        public AIWhenPlaySummonToken(string text) : base(text) { }


        /// <summary>
        /// Order matters: InitializeSide sets _sideIndexOffset, which both InitializeSelectCount
        /// and InitializeFilter (through NON_FILTER_FIRST_OFFSET) use to find their expressions.
        /// </summary>
        protected override void InitExpressions(string text)
        {
            InitExprList(text);
            InitializeSide();
            InitializeSelectCount();
            InitializeFilter();
        }

        /// <summary>
        /// The ally list is summoned on the owner's side and the opponent list on the other side,
        /// so for an opponent-owned card "ally" means the opponent's board.
        /// </summary>
        public override void Execute(AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation = null)
        {
            List<int>[] array = GetAllyAndOpponentTokenIdFromFilters(tagOwner, field, playPtn, situation, true);
            if (array == null || array.Length != 2) return;

            List<int> allyToken = array[0];
            List<int> oppoToken = array[1];

            if (allyToken != null && allyToken.Count > 0)
                AISummonTokenUtility.SummonTokenOnVirtualField(allyToken, tagOwner, field, situation, tagOwner.IsAlly);

            if(oppoToken != null && oppoToken.Count > 0)
                AISummonTokenUtility.SummonTokenOnVirtualField(oppoToken, tagOwner, field, situation, !tagOwner.IsAlly); 
        }

        /// <summary>
        /// Returns a two-slot array (ally IDs, opponent IDs), or null if the trigger fails or no ID
        /// was found. When isCheckCondition is false, argument filters are never evaluated and only
        /// literal ID tokens count.
        /// </summary>
        public List<int>[] GetAllyAndOpponentTokenIdFromFilters(AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation, bool isCheckCondition)
        {  
            if (isCheckCondition && !CheckTriggerLegal(situation, tagOwner, field, playPtn))
                return null;

            List<AIScriptTokenBase> scriptBaseList = null;
            bool isSelectTarget = false;
            bool isGetSkillTarget = false;
            List<int> allyIdList = null;
            List<int> oppoIdList = null;

            for (int f = 0; f < Filters.Count; f++)
            {
                AIScriptTokenBase element = Filters[f];

                AIScriptIDToken idToken = element as AIScriptIDToken;
                if (idToken != null)
                {
                    // With SELECTED_TARGET_SIDE, literal IDs are skipped, because no card exists
                    // to tell which side they belong to.
                    if (_side == AIScriptTokenArgType.ALLY || _side == AIScriptTokenArgType.OPPONENT)
                    {
                        bool isAlly = _side == AIScriptTokenArgType.ALLY;

                        if (isAlly) allyIdList = AIParamQuery.AddElementToList(idToken.ID, allyIdList, false);
                        else oppoIdList = AIParamQuery.AddElementToList(idToken.ID, oppoIdList, false);
                    }
                    continue;
                }

                AIScriptArgumentToken arg = element as AIScriptArgumentToken;
                // When trigger filters exist, ALLY, OPPONENT and BOTH arguments are left out here,
                // so that only the other arguments pick which cards supply token IDs.
                if (arg != null && (TriggerFilterList == null || TriggerFilterList.Count <= 0 || (arg.ArgumentType != AIScriptTokenArgType.ALLY && arg.ArgumentType != AIScriptTokenArgType.OPPONENT && arg.ArgumentType != AIScriptTokenArgType.BOTH)))
                {
                    scriptBaseList = AIParamQuery.AddElementToList(element, scriptBaseList, false);
                    if (arg.ArgumentType == AIScriptTokenArgType.SELECTED_TARGET || arg.ArgumentType == AIScriptTokenArgType.SECOND_SELECTED_TARGET) isSelectTarget = true;
                    else if (arg.ArgumentType == AIScriptTokenArgType.REAL_SKILL_TARGET) isGetSkillTarget = true;
                }
            }

            if (isCheckCondition && scriptBaseList != null)
            {
                List<AIVirtualCard> filteredList = AIFilteringUtility.MultipleFiltering<AIVirtualCard>(GetTokenIdHolderRange(field, tagOwner, situation, isGetSkillTarget), scriptBaseList, tagOwner, playPtn, situation, false);
                int cnt = filteredList == null ? 0 : filteredList.Count;

                // If a selected-target filter matched nothing, it predicts what the play would
                // target and uses those cards instead.
                if (isSelectTarget && cnt <= 0)
                {
                    AIVirtualTargetSelectAction actionSituatioin = new AIVirtualTargetSelectAction(situation.Actor, situation.OriginalCard, AIOperationType.PLAY);
                    List<AIVirtualTargetSelectInfo> selectInfoList = tagOwner.CreateAIVirtualSelectInfo(field, actionSituatioin);

                    if(selectInfoList != null && selectInfoList.Count > 0)
                        filteredList = GetPrespectedSelectedTargetList(selectInfoList, tagOwner, field, playPtn, actionSituatioin);
                }
            

                if (filteredList != null && filteredList.Count > 0)
                {
                    for(int f = 0; f < filteredList.Count; f++)
                    {
                        AIVirtualCard idHolder = filteredList[f];
                        bool isAlly = IsAllyToken(idHolder);

                        // Each matched card's BaseId is also registered with the token manager
                        // before being queued as a summon.
                        field.AI.tokenManager.AddTokenFromId(idHolder.BaseId, isAlly, false);
                        if(isAlly)
                            allyIdList = AIParamQuery.AddElementToList(idHolder.BaseId, allyIdList, false);
                        else
                            oppoIdList = AIParamQuery.AddElementToList(idHolder.BaseId, oppoIdList, false);

                    }
                }
            }

            bool isAllyExisited = (allyIdList != null && allyIdList.Count > 0);
            bool isOppoExsisited = (oppoIdList != null && oppoIdList.Count > 0);

            if (!isAllyExisited && !isOppoExsisited) return null;
            List<int>[] returnArray = new List<int>[2];
            // Each list is appended selectCount times. For example, ally IDs [7, 9] with a count
            // of 2 give [7, 9, 7, 9]; a count of 0 leaves both slots null but still returns the
            // array.
            int selectCount = GetSelectCount(tagOwner, field, playPtn, situation);
            
            for(int c = 0; c < selectCount; c++)
            {
                if (isAllyExisited) returnArray[0] = AIParamQuery.AddRangeToList(allyIdList, returnArray[0], false);
                if (isOppoExsisited) returnArray[1] = AIParamQuery.AddRangeToList(oppoIdList, returnArray[1], false);
            }

            return returnArray;
        }

        /// <summary>
        /// Returns null when the ally slot is empty, even if opponent tokens were found.
        /// </summary>
        public List<int> GetAllyTokenIdList(AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation, bool isCheckCondition)
        {
            List<int>[] arrayList = GetAllyAndOpponentTokenIdFromFilters(tagOwner, field, playPtn, situation, isCheckCondition);

            if (arrayList == null || arrayList[0] == null) return null;
            return arrayList[0];
        }

        /// <summary>
        /// Collects predicted targets. NormalRuleBase entries add nothing. Choice entries add their
        /// choice targets. Default entries add targets only when the removal type is Destroy, using
        /// the best-scoring destroy pattern. Returns null when nothing was added.
        /// </summary>
        private List<AIVirtualCard> GetPrespectedSelectedTargetList(List<AIVirtualTargetSelectInfo> selectInfoList, AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AIVirtualTargetSelectAction situation)
        {
            List<AIVirtualCard> returnList = null;
            for (int i = 0; i < selectInfoList.Count; i++)
            {
                AIVirtualTargetSelectInfo element = selectInfoList[i];
                switch(element.Type)
                {
                    case TargetSelectType.NormalRuleBase: break;
                    case TargetSelectType.Choice:
                        AISelectedTargetInfo choiceTarget = element.GetChoiceTargets(owner, field, playPtn);
                        if (choiceTarget != null && choiceTarget.HasTarget)
                        {
                            for (int c = 0; c < choiceTarget.Targets.Count; c++)
                                returnList = AIParamQuery.AddElementToList(choiceTarget.Targets[c], returnList, false);
                        }
                        break;
                    case TargetSelectType.Default:
                        List<AISelectedTargetInfo> patternList = element.GetAllDefaultTargetPattern();

                        if (element.RemovalType == AIRemovalType.Destroy)
                        { 
                            AISelectedTargetInfo desttroyPattern = GetBestTokenPatternOfDestroySelection(patternList, playPtn);
                            if (desttroyPattern != null && desttroyPattern.HasTarget)
                            {
                                for (int c = 0; c < desttroyPattern.Targets.Count; c++)
                                    returnList = AIParamQuery.AddElementToList(desttroyPattern.Targets[c], returnList, false);
                            }
                        }
                        break;
                }
            }
            return returnList;
        }

        /// <summary>
        /// Falls back to true for any side value other than the three handled.
        /// </summary>
        private bool IsAllyToken(AIVirtualCard idHolder)
        {
            switch(_side)
            {
                case AIScriptTokenArgType.ALLY: return true;
                case AIScriptTokenArgType.OPPONENT: return false;
                case AIScriptTokenArgType.SELECTED_TARGET_SIDE: return idHolder.IsAlly;
            }

            return true;
        }

        /// <summary>
        /// Scores every pattern that has targets and keeps the highest. For each target, its field
        /// value is added. Destructible, non-independent targets first have that value subtracted
        /// and their break and leave bonuses added, so their net share is just the bonuses. For
        /// example, an ally with value 5 and bonuses 3 contributes -5 + 3 + 5 = 3. After each
        /// opponent target, the whole running total is negated.
        /// </summary>
        private AISelectedTargetInfo GetBestTokenPatternOfDestroySelection(List<AISelectedTargetInfo> allSelectPatternList, List<int> playPtn)
        {
            if (allSelectPatternList == null || allSelectPatternList.Count <= 0)
                return null;

            AISelectedTargetInfo bestTargetInfo = null;
            float bestPatternEvaluateValue = float.MinValue;

            for (int sPtn = 0; sPtn < allSelectPatternList.Count; sPtn++)
            {
                AISelectedTargetInfo pattern = allSelectPatternList[sPtn];
                if (pattern.HasTarget)
                {
                    float patternEvaluate = 0.0f;
                    for (int pCnt = 0; pCnt < pattern.Targets.Count; pCnt++)
                    {
                        AIVirtualCard target = pattern.Targets[pCnt];

                        float targetPunishValue = AIEvaluateTagExtension.EvaluateValueOnField(target, playPtn, true, true, true, false);
                        if (!target.IsIndestructible && !target.IsIndependent)
                        {
                            patternEvaluate -= targetPunishValue;
                            patternEvaluate += AIEvaluateTagExtension.GetAllBreakBonus(target, playPtn, false) + AIEvaluateTagExtension.GetAllLeaveBonus(target, playPtn, false);
                        }

                        patternEvaluate += targetPunishValue;
                        if (!target.IsAlly) patternEvaluate *= -1;
                    }

                    // A strict comparison keeps the earlier pattern on ties. Patterns without
                    // targets are skipped, so the result is null if none has any.
                    if(patternEvaluate > bestPatternEvaluateValue)
                    {
                        bestTargetInfo = pattern;
                        bestPatternEvaluateValue = patternEvaluate;
                    }
                }
            }

            return bestTargetInfo;
        }

        //発動条件判定の成立判定
        private bool CheckTriggerLegal(AISituationInfo situation, AIVirtualCard owner, AIVirtualField field, List<int> playPtn)
        {
            // Only PLAY actions trigger this. A null situation is treated as legal here.
            if (situation != null && situation.ActionType != AIOperationType.PLAY)
                return false;

            // The actor is matched, or the owner when there is no situation.
            if(TriggerFilterList != null && TriggerFilterList.Count > 0)
                return AIFilteringUtility.CheckMatchTargetFiltering(situation == null ? owner : situation.Actor, field.AllyHandCards, TriggerFilterList, playPtn, owner, situation);

            return true;
        }

        protected override void InitializeFilter()
        {
            // For example, with 6 expressions and a non-filter offset of 2, indices 0–3 are
            // candidates. If index 2 starts a filter set, 0–1 become trigger filters and 2–3
            // become filters. Index 0 is never tested, so filters never start there after a
            // trigger.
            int listCount = _exprList.Count - NON_FILTER_FIRST_OFFSET;
            int filterOffset = 0;
            for (int f = 1; f < listCount; f++) //filter条件初めの前半部分はTrigger条件と受け取る
            {
                if (AIPlayTagInitializingUtility.IsInitOfFilterSet(_exprList[f]))
                {
                    filterOffset = f;
                    break;
                }
            }

            Filters = GetFilters(_exprList.GetRange(filterOffset, listCount - filterOffset)); //各条件に適合しているかのチェック　　※全条件と一致しているかではないので注）
            // If no filter set is found after index 0, all candidate expressions are filters and
            // the trigger defaults to the card itself being played.
            if (filterOffset <= 0)
            {
                TriggerFilterList = new List<AIScriptTokenBase>() { new AIScriptArgumentToken(AIScriptTokenArgType.SELF) }; //自分がSummon
            }
            else
            {
                TriggerFilterList = GetFilters(_exprList.GetRange(0, filterOffset));
            }
        }

        private void InitializeSide()
        {
            // The side is read only from a plain, non-mathematical last expression whose first
            // token is one of the three side arguments.
            AIPolishConvertedExpression sideExpress = _exprList[_exprList.Count - 1];
            AIScriptTokenBase element = sideExpress.TokenList[0];
            if (!sideExpress.IsMathematicExpress() && element is AIScriptArgumentToken)
            {
                AIScriptTokenArgType tType = ((AIScriptArgumentToken)element).ArgumentType;
                if (tType == AIScriptTokenArgType.ALLY || tType == AIScriptTokenArgType.OPPONENT || tType == AIScriptTokenArgType.SELECTED_TARGET_SIDE)
                {
                    _side = ((AIScriptArgumentToken)element).ArgumentType;
                    _sideIndexOffset = 1;
                    return;
                }
            }
            _side = AIScriptTokenArgType.ALLY;
            _sideIndexOffset = 0;
        }

        protected override void InitializeSelectCount()
        {
            int count = SELECT_COUNT_OFFSET + _sideIndexOffset;
            _expectedSelectCountArgOffset = count;

            // The select count is counted back from the end, after the side argument. If that
            // expression is not mathematical, _selectCount is left as it was.
            AIPolishConvertedExpression exp = _exprList[_exprList.Count - _expectedSelectCountArgOffset];
            if (exp.IsMathematicExpress())
            {
                _selectCount = exp;
            }
        }

        private List<AIVirtualCard> GetTokenIdHolderRange(AIVirtualField field, AIVirtualCard owner, AISituationInfo situation, bool isUseRealSkillTarget)
        {
            // For real skill targets, it uses the target list of the first entry owned by this
            // same card; if none match, it uses all referable cards.
            if(isUseRealSkillTarget && situation.RealTargetInformationList != null && situation.RealTargetInformationList.Count > 0)
            {
                for (int i = 0; i < situation.RealTargetInformationList.Count; i++)
                {
                    RealSkillTargetAIVirtualInformation element = situation.RealTargetInformationList[i];

                    if(owner.IsSameCard(element.Owner))
                        return element.TargetList;
                }
            }

            return GetCandidateRange(field);
        }

        protected override List<AIVirtualCard> GetCandidateRange(AIVirtualField field)
        {
            return field.CardListSet.AllReferableCards;
        }
    }
}
