/*
 * Gives a card a heal effect. The heal amount comes from the last parsed expression. Targets come
 * from GetTargetsFromField and are narrowed by the status-effective-ability filter. Healing
 * happens only when there is at least one target and the select type is ALL_SELECT.
 */
using System;
using System.Collections.Generic;


namespace Wizard
{
    public class AIClashHeal : AIFiltersAndSelectTypeArgument
    {
        protected override int SELECT_TYPE_OFFSET
        {
            get { return 2; }
        }

        private readonly int HEAL_ARG_OFFSET = 1;
        private AIPolishConvertedExpression _healArg;

        public AIClashHeal(string text) : base(text) { }

        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);
            // The heal argument is at index Count - 1. For example, with 3 expressions it is index
            // 2. base.InitExpressions must run first so that _exprList is filled.
            _healArg = _exprList[_exprList.Count - HEAL_ARG_OFFSET];
        }

        public override void Execute(AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn,
            AISituationInfo situation = null)
        {
            List<AIVirtualCard> targets = GetTargetsFromField(tagOwner, field, playPtn, situation, true);
            if (targets != null && 0 < targets.Count)
            {
                int healValue = (int) _healArg.EvalArg(tagOwner, playPtn, field, situation);
                // The heal value is evaluated for every select type, but only ALL_SELECT applies
                // it. Any other select type leaves the targets unchanged.
                if (SelectType == AIScriptTokenArgType.ALL_SELECT)
                {
                    AISkillSimulationUtility.HealAll(targets, field, healValue, playPtn, situation);
                }
            }
        }

        public override List<AIVirtualCard> GetFilteredTargets(List<AIVirtualCard> candidates, AIVirtualCard tagOwner,
            List<int> playPtn, AISituationInfo situation,
            bool isBlockDead = true)
        {
            return AIFilteringUtility.FilteringForStatusEffectiveAbility(candidates, tagOwner, Filters, playPtn,
                situation, false, isBlockDead);
        }
    }
}
