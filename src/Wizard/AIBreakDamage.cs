/*
 * Deals simulated damage to the base class's targets. The last expression is the damage amount and
 * the second-to-last is the select type. RunTagMethod chooses DamageAll or DamageRandom according
 * to SelectType. Targets are narrowed with FilteringForStatusEffectiveAbility rather than the base
 * filtering.
 */
namespace Wizard
{
    // ファミリー：シン化[種族]にダメージ
    public class AIBreakDamage : AITriggerAndTargetFiltersTagBase
    {
        public AIScriptTokenArgType SelectType { get; private set; }

        public AIPolishConvertedExpression Damage { get; private set; }
        
        /// <summary>
        /// Both offsets count back from the end of _exprList.
        /// </summary>
        private readonly int DAMAGE_OFFSET = 1;

        private readonly int SELECT_TYPE_OFFSET = 2;

        protected override int NON_FILTER_FIRST_OFFSET
        {
            get
            {
                return SELECT_TYPE_OFFSET;
            }
        }

        public AIBreakDamage(string text) : base(text)
        {
        }

        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);

            AIScriptTokenArgType selectType = AIScriptTokenArgType.NONE;
            // If the expression is not a legal select type, SelectType keeps its default value,
            // and neither damage branch in RunTagMethod may match it.
            if(IsLegalSelectType(_exprList[_exprList.Count - SELECT_TYPE_OFFSET], out selectType))
            {
                SelectType = selectType;
            }

            Damage = _exprList[_exprList.Count - DAMAGE_OFFSET];
        }

        protected override void RunTagMethod(System.Collections.Generic.List<AIVirtualCard> targets, AIVirtualField field, AIVirtualCard tagOwner, System.Collections.Generic.List<int> playPtn, AISituationInfo situation)
        {
            base.RunTagMethod(targets, field, tagOwner, playPtn, situation);

            // A null or empty target list skips even evaluating the damage.
            if(targets != null && targets.Count > 0)
            {
                int damageValue = (int)Damage.EvalArg(tagOwner, playPtn, field, situation);

                // A select type other than ALL_SELECT or RANDOM_SELECT deals no damage.
                if(SelectType == AIScriptTokenArgType.ALL_SELECT)
                {
                    AISkillSimulationUtility.DamageAll(targets, tagOwner, field, damageValue, situation);
                }
                else if(SelectType == AIScriptTokenArgType.RANDOM_SELECT)
                {
                    AISkillSimulationUtility.DamageRandom(targets, tagOwner, field, damageValue, situation);
                }
            }
        }

        protected override System.Collections.Generic.List<AIVirtualCard> GetFilteredTargets(System.Collections.Generic.List<AIVirtualCard> candidates, AIVirtualCard tagOwner, System.Collections.Generic.List<int> playPtn, AISituationInfo situation, bool isBlockDead = true)
        {
            // The tag's TargetFilters are applied together with the caller's isBlockDead, which
            // defaults to true. The constant false passes through as the sixth argument.
            return AIFilteringUtility.FilteringForStatusEffectiveAbility(candidates, tagOwner, TargetFilters, playPtn, situation, false, isBlockDead);
        }
    }
}
