/*
 * Heals targets chosen by filters. The heal amount is in the last expression and the select type
 * is just before it. Targets come from GetTargetsFromField with the status-effective-ability
 * filter. Healing happens only for ALL_SELECT and only when at least one target is found.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class AIDiscardHeal : AIFiltersAndSelectTypeArgument
    {
        private AIPolishConvertedExpression _healAmount;
        private const int HEAL_ARG_OFFSET = 1;

        protected override int SELECT_TYPE_OFFSET
        {
            // The select type sits one slot before the heal argument. For example, with 4
            // expressions the select type is index 2 and the heal amount is index 3.
            get { return 1 + HEAL_ARG_OFFSET; }
        }

        public AIDiscardHeal(string text) : base(text)
        {
        }

        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);
            _healAmount = _exprList[_exprList.Count - HEAL_ARG_OFFSET];
        }

        public override void Execute(AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn,
            AISituationInfo situation = null)
        {
            List<AIVirtualCard> targets = GetTargetsFromField(tagOwner, field, playPtn, situation, true);
            // Returning early skips evaluating the heal amount when there are no targets.
            if (targets == null || targets.Count <= 0)
            {
                return;
            }

            int healValue = (int)_healAmount.EvalArg(tagOwner, playPtn, field, situation);
            // Only ALL_SELECT heals. Every other select type ends without effect.
            switch (SelectType)
            {
                case AIScriptTokenArgType.ALL_SELECT:
                    AISkillSimulationUtility.HealAll(targets, field, healValue, playPtn, situation);
                    break;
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
