/*
 * Keeps an ordered list of AI policies. The list is created on the first add, so PolicyList stays
 * null until then, and callers should test HasPolicy before reading it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
    public class AIPolicyCollection
    {
        public List<AIPolicyData> PolicyList { get; protected set; }
        public bool HasPolicy { get { return PolicyList != null && 0 < PolicyList.Count; } }

        public AIPolicyCollection()
        {
            PolicyList = null;
        }

        public void AddPolicy(AIPolicyData policy)
        {
            if (PolicyList == null)
                PolicyList = new List<AIPolicyData>();

            PolicyList.Add(policy);
        }

        public void RemovePolicy(AIPolicyData policy)
        {
            // Removing a policy that was never added, or removing from an empty collection, does
            // nothing.
            if (PolicyList != null && PolicyList.Contains(policy))
                PolicyList.Remove(policy);
        }
    }
}
