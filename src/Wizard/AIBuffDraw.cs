/*
 * Draws cards for the tag owner. The count is taken from the last expression and re-evaluated each
 * time Execute runs.
 */
namespace Wizard
{
    // ファミリー：ドロー[枚数]
    public class AIBuffDraw : AIScriptArgumentExpressions
    {
        /// <summary>
        /// This is an offset from the end of _exprList: 1 selects the last expression.
        /// </summary>
        private const int COUNT_ARG_INDEX = 1;

        public AIPolishConvertedExpression DrawCount { get; private set; }

        public AIBuffDraw(string text) : base(text)
        {
        }

        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);
            
            DrawCount = _exprList[_exprList.Count - COUNT_ARG_INDEX];
        }

        public override void Execute(AIVirtualCard tagOwner, AIVirtualField field, System.Collections.Generic.List<int> playPtn, AISituationInfo situation = null)
        {
            // A missing count returns without drawing anything.
            if(DrawCount == null) return;

            int drawCountValue = (int)DrawCount.EvalArg(tagOwner, playPtn, field, situation);

            // The draw happens on the owner's SelfField, not on the field argument, and passes the
            // owner's IsAlly.
            tagOwner.SelfField.DrawCard(tagOwner.IsAlly, drawCountValue, playPtn, situation);
        }
    }
}
