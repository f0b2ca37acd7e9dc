/*
 * Parses a barrier-removal rule: filters, a timing of destroy or damage, a barrier type and, for
 * damage barriers, a damage type, a cut or clipping value and an optional clipping range.
 * InitExpressions first resets the properties, then locates the first legal timing expression and
 * reads everything relative to it. It stops early, leaving the remaining properties unset,
 * whenever the layout is too short or the barrier is not a damage barrier. IsLegalTiming is the
 * helper that recognises the timing expression.
 */
using System.Linq;
using System.Collections.Generic;

namespace Wizard
{
    public class AIRemoveBarrier : AIScriptArgumentExpressions
    {
        public AIScriptTokenArgType Timing { get; private set; }
        public List<AIScriptTokenBase> Filters { get; private set; }
        public AIScriptTokenArgType BarrierType { get; private set; }
        public AIScriptTokenArgType DamageType { get; private set; }
        public AIPolishConvertedExpression CutOrClippingValue { get; private set; }
        public AIPolishConvertedExpression ClippingRange { get; private set; }
        
        private readonly AIScriptTokenArgType[] LEGAL_TIMING_ARGS = new AIScriptTokenArgType[]
        {
            AIScriptTokenArgType.WHEN_DESTROY,
            AIScriptTokenArgType.WHEN_DAMAGED,
        };

        public AIRemoveBarrier(string text) : base(text)
        {
        }
        
        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);

            Timing = AIScriptTokenArgType.NONE;
            Filters = null;
            BarrierType = AIScriptTokenArgType.NONE;
            CutOrClippingValue = null;
            ClippingRange = null;

            // At least four expressions are needed: a filter, the timing, the barrier type and one
            // more.
            if (_exprList.Count < 4)
            {
                return;
            }

            int timingIndex = -1;
            for (int i = 0; i < _exprList.Count; ++i)
            {
                AIScriptTokenArgType timing = AIScriptTokenArgType.NONE;
                if (IsLegalTiming(_exprList[i], out timing) == true)
                {
                    timingIndex = i;
                    Timing = timing;
                    break;
                }
            }

            // The timing must be found and must not be first, so at least one filter precedes it.
            if (timingIndex <= 0)
            {
                return;
            }

            // Requires the barrier type and at least one expression after it.
            if (timingIndex + 2 >= _exprList.Count)
            {
                return;
            }

            Filters = GetFilters(_exprList.GetRange(0, timingIndex));
            int paramIndex = timingIndex + 1;

            AIPolishConvertedExpression barrierParamExpr = _exprList[paramIndex];
            if (barrierParamExpr.TokenList != null && barrierParamExpr.TokenList.Count > 0)
            {
                AIScriptTokenBase barrierParam = barrierParamExpr.TokenList[0];
                if (barrierParam is AIScriptArgumentToken)
                {
                    BarrierType = ((AIScriptArgumentToken) barrierParam).ArgumentType;
                }
            }
            
            if (BarrierType != AIScriptTokenArgType.DAMAGE_CUT && BarrierType != AIScriptTokenArgType.DAMAGE_CLIP)
            {
                return;
            }

            // NOTE: ダメージバリアの場合はダメージタイプとカット数、範囲を取得する
            DamageType = AIScriptTokenArgType.ALL;
            int damageTypeIndex = paramIndex + 1;
            // Each following argument token advances the index; the last one listed in
            // AIBarrierSimulationUtility.LegalDamageType wins, and the first non-argument
            // expression ends the scan. Example: filter at 0, timing at 1, barrier type at 2, one
            // damage-type argument at 3, a non-argument value at 4: the value is read from 4 and
            // the range from 5 if present.
            for (int i = damageTypeIndex; i < _exprList.Count; ++i)
            {
                AIScriptArgumentToken damageTypeArg = _exprList[i].TokenList[0] as AIScriptArgumentToken;
                if (damageTypeArg == null)
                {
                    break;
                }

                if (System.Array.IndexOf(AIBarrierSimulationUtility.LegalDamageType, damageTypeArg.ArgumentType) >= 0)
                {
                    DamageType = damageTypeArg.ArgumentType;
                }
                ++damageTypeIndex;
            }

            CutOrClippingValue = _exprList[damageTypeIndex];
            if (damageTypeIndex + 1 < _exprList.Count)
            {
                ClippingRange = _exprList[damageTypeIndex + 1];
            }
        }

        /// <summary>
        /// True only when the first token is an argument token of WHEN_DESTROY or WHEN_DAMAGED,
        /// which is then returned through timing.
        /// </summary>
        private bool IsLegalTiming(AIPolishConvertedExpression arg, out AIScriptTokenArgType timing)
        {
            timing = AIScriptTokenArgType.NONE;

            if (arg.TokenList != null && arg.TokenList.Count > 0)
            {
                AIScriptTokenBase scriptToken = arg.TokenList[0];
                if (scriptToken is AIScriptArgumentToken)
                {
                    AIScriptTokenArgType argType = ((AIScriptArgumentToken) scriptToken).ArgumentType;
                    if (System.Array.IndexOf(LEGAL_TIMING_ARGS, argType) >= 0)
                    {
                        timing = argType;
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
