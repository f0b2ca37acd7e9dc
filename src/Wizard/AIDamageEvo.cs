/*
 * Auto-evolves the owner's allied in-play followers when a tag triggers. The select type is read
 * from the last expression, and the same offset is returned as NON_FILTER_FIRST_OFFSET. Candidates
 * are limited to AllyInplayCards and narrowed by the follower-only filter. After the base tag
 * behaviour, the targets and the select type go to AIAutoEvolutionSimulationUtility.AutoEvolution.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class AIDamageEvo : AITriggerAndTargetFiltersTagBase
    {
        private AIScriptTokenArgType _selectType;
        private const int SELECT_TYPE_ARG_OFFSET = 1;

        protected override int NON_FILTER_FIRST_OFFSET
        {
            get { return SELECT_TYPE_ARG_OFFSET; }
        }

        public AIDamageEvo(string text) : base(text)
        {
        }

        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);
            // _selectType stays NONE unless the last expression has at least one token and its
            // first token is an argument token.
            _selectType = AIScriptTokenArgType.NONE;
            AIPolishConvertedExpression selectTypeArgType = _exprList[_exprList.Count - SELECT_TYPE_ARG_OFFSET];
            if (0 < selectTypeArgType.TokenList.Count && selectTypeArgType.TokenList[0] is AIScriptArgumentToken)
            {
                _selectType = ((AIScriptArgumentToken) selectTypeArgType.TokenList[0]).ArgumentType;
            }
        }

        protected override void RunTagMethod(List<AIVirtualCard> targets, AIVirtualField field, AIVirtualCard tagOwner,
            List<int> playPtn, AISituationInfo situation)
        {
            base.RunTagMethod(targets, field, tagOwner, playPtn, situation);
            // The select type is passed through unchanged, so how targets are chosen among the
            // candidates is decided by AutoEvolution.
            AIAutoEvolutionSimulationUtility.AutoEvolution(field, targets, playPtn, situation, _selectType);
        }

        protected override List<AIVirtualCard> GetFilteredTargets(List<AIVirtualCard> candidates,
            AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation,
            bool isBlockDead = true)
        {
            //準備、フォロワーのみ
            return AIFilteringUtility.FilteringForFollowerOnly(candidates, tagOwner, TargetFilters, playPtn,
                situation, isBlockDead);
        }

        protected override List<AIVirtualCard> GetCandidateRange(AIVirtualField field)
        {
            // Only the owner's side is searched, so enemy cards are never candidates.
            return field.AllyInplayCards;
        }
    }
}
