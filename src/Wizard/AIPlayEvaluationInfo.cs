/*
 * Describes a PLAY operation by a card on its selected targets, with the discard info set right
 * after the base constructor runs.
 */
using UnityEngine;

namespace Wizard
{
	public class AIPlayEvaluationInfo : AISituationInfo
    {
        public AIPlayEvaluationInfo(AIVirtualCard actor, AISelectedTargetInfoSet targets, AIDiscardInfo discard) : base(actor,
            AIOperationType.PLAY, targets)
        {
            SetDiscardInfo(discard);
        }
        
    }
}
