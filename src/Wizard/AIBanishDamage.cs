/*
 * Deals damage to the targets picked by the base class during simulation. After the base parse,
 * InitExpressions reads the last two expressions: the second-to-last is the select type and the
 * last is the damage amount. RunTagMethod evaluates the damage on every call but applies it only
 * when the select type is ALL_SELECT.
 */
namespace Wizard
{
    // ファミリー：[種族]にダメージ
    public class AIBanishDamage : AITriggerAndTargetFiltersTagBase
    {
        private AIPolishConvertedExpression _damageValueArg;

        private AIScriptTokenArgType _selectType;

        /// <summary>
        /// Both offsets count back from the end of _exprList. For example, with 5 expressions the
        /// select type is at index 3 and the damage at index 4.
        /// </summary>
        private const int SELECT_TYPE_ARG_OFFSET = 2;

        private const int DAMAGE_VALUE_ARG_OFFSET = 1;

        /// <summary>
        /// The select-type offset is reported as the first non-filter offset, which matches the two
        /// trailing arguments read in InitExpressions.
        /// </summary>
        protected override int NON_FILTER_FIRST_OFFSET
        {
            get
            {
                return SELECT_TYPE_ARG_OFFSET;
            }
        }

        public AIBanishDamage(string text) : base(text)
        {
        }

        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);

            // LegalSelectTypes contains only ALL_SELECT, and it is passed here to constrain how
            // the second-to-last expression is parsed.
            _selectType = AIPlayTagInitializingUtility.CreateSingleArgType(_exprList[_exprList.Count - SELECT_TYPE_ARG_OFFSET], LegalSelectTypes);
            
            // The last expression is kept unevaluated because its value depends on the owner,
            // field and situation at run time.
            _damageValueArg = _exprList[_exprList.Count - DAMAGE_VALUE_ARG_OFFSET];
        }

        protected override void CreateLegalSelectTypes()
        {
            LegalSelectTypes = new AIScriptTokenArgType[] 
            { 
                AIScriptTokenArgType.ALL_SELECT 
            };
        }
        
        protected override void RunTagMethod(System.Collections.Generic.List<AIVirtualCard> targets, AIVirtualField field, AIVirtualCard tagOwner, System.Collections.Generic.List<int> playPtn, AISituationInfo situation)
        {
            base.RunTagMethod(targets, field, tagOwner, playPtn, situation);

            // The damage is evaluated before the select-type check, so it is computed even when no
            // damage is dealt.
            int damageValue = GetDamageValue(tagOwner, field, playPtn, situation);

            // Any other select type leaves the targets untouched.
            if(_selectType == AIScriptTokenArgType.ALL_SELECT)
            {
                AISkillSimulationUtility.DamageAll(targets, tagOwner, field, damageValue, situation);
            }
        }

        private int GetDamageValue(AIVirtualCard tagOwner, AIVirtualField field, System.Collections.Generic.List<int> playPtn, AISituationInfo situation)
        {
            // A null damage argument logs an error and yields 0 instead of throwing.
            if(_damageValueArg == null)
            {
                AIConsoleUtility.LogError("AIBanishDamage.GetDamageValue() error!! _damageValueArg is null");
                return 0;
            }

            return (int)_damageValueArg.EvalArg(tagOwner, playPtn, field, situation);
        }
    }
}
