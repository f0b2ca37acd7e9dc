/*
 * Lists the token IDs that playing the owner would reanimate. Tags are considered only when their
 * arguments are an AIPlayReanimate and their condition passes. For each such tag,
 * AIReanimateSimulationUtility resolves a token ID from the tag's reanimate cost. That ID is then
 * repeated as many times as the tag's reanimate count. Results from all tags are concatenated in
 * tag order.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class PlayReanimateTagCollection : TagCollection
    {
        public PlayReanimateTagCollection()
        {
        }
        private PlayReanimateTagCollection(PlayReanimateTagCollection tagCollection)
            : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new PlayReanimateTagCollection(this);
        }

        public List<int> GetPlayReanimateTokenIds(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
        {
            // Stays null unless at least one ID is added, so callers must handle null rather than
            // an empty list.
            List<int> result = null;
            // A card already on the field gets no reanimate result, and neither does a missing
            // owner or an empty collection.
            if (tagOwner == null || tagOwner.IsOnField || !HasTag)
            {
                return result;
            }
            AIVirtualField selfField = tagOwner.SelfField;
            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag aIPlayTag = TagList[i];
                AIPlayReanimate aIPlayReanimate = aIPlayTag.ArgumentExpressions as AIPlayReanimate;
                // The type test comes first, so tags with other argument types are skipped without
                // their condition being evaluated.
                if (aIPlayReanimate != null && aIPlayTag.CheckCondition(tagOwner, playPtn, selfField, situation))
                {
                    int reanimateCost = aIPlayReanimate.GetReanimateCost(tagOwner, playPtn);
                    int num = AIReanimateSimulationUtility.EvalReanimateTokenID(tagOwner, reanimateCost, playPtn);
                    // A result of -1 means no token ID came back for that cost, and the tag adds
                    // nothing.
                    if (num != -1)
                    {
                        int reanimateCount = aIPlayReanimate.GetReanimateCount(tagOwner, playPtn);
                        if (reanimateCount > 0)
                        {
                            if (result == null)
                            {
                                result = new List<int>();
                            }
                            // The ID is added once per count. A count of 3 for ID 7 appends 7, 7,
                            // 7. A count of 0 or less adds nothing and does not create the list.
                            for (int j = 0; j < reanimateCount; j++)
                            {
                                result.Add(num);
                            }
                        }
                    }
                }
            }
            return result;
        }

    }
}
