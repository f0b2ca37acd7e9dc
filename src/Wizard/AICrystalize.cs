/*
 * Records crystalize options on a card. The expressions are read in pairs, a cost followed by a
 * card id. Each complete pair is appended as one AICrystalizeInformation to the owner's
 * CrystalizeCostList.
 */
namespace Wizard
{
    public class AICrystalizeInformation
    {
        public int Cost;
        public int CardId;
    }

    public class AICrystalize : AIScriptArgumentExpressions
    {
        public AICrystalize(string text) : base(text) { }

        public void RegisterSelfToOwner(AIVirtualCard owner, AIVirtualField field)
        {
            for (int i = 0; i < _exprList.Count; i++)
            {
                AICrystalizeInformation info = new AICrystalizeInformation();
                info.Cost = (int) EvalArg(i, owner, EnemyAI.EmptyPlayPtn, field);
                // The extra increment consumes the card id of the pair. For example, 4 expressions
                // give the pairs (0,1) and (2,3). An odd trailing cost is dropped by the break.
                i++;
                if (_exprList.Count <= i)
                {
                    break;
                }

                info.CardId = EvalID(i);
                owner.CrystalizeCostList = AIParamQuery.AddElementToList(info, owner.CrystalizeCostList, false);
            }
        }
    }
}
