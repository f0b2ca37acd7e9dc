/*
 * Runs the inherited max-life change when a damaged card passes trigger filters built from all
 * expressions but the trailing SIDE_OFFSET ones; InitExpressions must have run before
 * CheckTriggerCardAndExecute.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class AIOtherDamagedSetMaxLife : AISetMaxLife
    {
        private List<AIScriptTokenBase> _triggerFilters;

        public AIOtherDamagedSetMaxLife(string text) : base(text)
        {
        }

        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);

            List<AIPolishConvertedExpression> targetValues = _exprList.GetRange(0, _exprList.Count - SIDE_OFFSET);
            _triggerFilters = GetFilters(targetValues);
        }

        public void CheckTriggerCardAndExecute(AIVirtualCard damagedCard, AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation)
        {
            // The damaged card is filtered with no candidate list, and a failed match does
            // nothing.
            if (AIFilteringUtility.CheckMatchTargetFiltering(damagedCard, null, _triggerFilters, playPtn, tagOwner, situation))
            {
                Execute(tagOwner, field, playPtn, situation);
            }
        }
    }
}
