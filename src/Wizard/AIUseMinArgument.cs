/*
 * Base for tags whose final expression may be a use_min marker; after base parsing it sets
 * IsUseMin from the expression at USE_MIN_INDEX_OFFSET from the end.
 */
namespace Wizard
{
    /// <summary>
    /// 引数を消費しMIN/TOTALのみを見て判断を行う
    /// </summary>
    public class AIUseMinArgument :
        AIScriptArgumentExpressions
    {
        public bool IsUseMin { get; private set; }

        protected virtual int USE_MIN_INDEX_OFFSET { get { return 1; } }

        public AIUseMinArgument(string text) : base(text)
        {
        }

        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);

            var lastExpr = _exprList[_exprList.Count - USE_MIN_INDEX_OFFSET];

            // Only a lone argument token is checked. USE_MIN sets true and another argument type
            // sets false; anything else leaves IsUseMin at its prior value, which is false by
            // default.
            if (((lastExpr.TokenList[0]) is AIScriptArgumentToken)&&
                (lastExpr.TokenList.Count<2))
            {
                if (((lastExpr.TokenList[0]) as AIScriptArgumentToken).ArgumentType == AIScriptTokenArgType.USE_MIN)
                {
                    IsUseMin = true;
                }
                else
                {
                    IsUseMin = false;
                }
            }
        }
    }
}
