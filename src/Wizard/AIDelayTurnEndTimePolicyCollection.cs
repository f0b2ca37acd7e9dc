/*
 * Finds a card's turn-end delay from its policies. The first policy whose argument is an
 * AIDelayTurnEndTime and whose condition holds supplies the time; otherwise the delay is 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
    public class AIDelayTurnEndTimePolicyCollection : AIPolicyCollection
    {
        public AIDelayTurnEndTimePolicyCollection() : base() { }

        public float GetDelayTime(AIVirtualCard ownerCard, List<int> playPtn)
        {
            if (!HasPolicy) return 0.0f;

            for (int i = 0; i < PolicyList.Count; i++)
            {
                AIPolicyData policyData = PolicyList[i];
                // Matching stops at the first hit, so list order decides which delay wins when
                // several policies match.
                if (policyData.Argument is AIDelayTurnEndTime && policyData.CheckCondition(ownerCard, playPtn, ownerCard.SelfField))
                    return (policyData.Argument as AIDelayTurnEndTime).GetDelayTime(ownerCard, playPtn);
            }

            return 0.0f;
        }
    }
}
