/*
 * Evaluates every expression as an enhance cost, using an empty play pattern. Each cost is
 * appended to the owner's EnhanceCostList in expression order.
 */
namespace Wizard
{
    public class AIEnhance : AIScriptArgumentExpressions
    {
        public AIEnhance(string text) : base(text) { }

        public void RegisterSelfToOwner(AIVirtualCard owner, AIVirtualField field)
        {
            for (int i = 0; i < _exprList.Count; i++)
            {
                int cost = (int) EvalArg(i, owner, EnemyAI.EmptyPlayPtn, field);
                owner.EnhanceCostList = AIParamQuery.AddElementToList(cost, owner.EnhanceCostList, false);
            }
        }
    }
}
