/*
 * Counts extra plays by summing the truncated first argument of each tag whose condition passes.
 * Evaluation uses the owner's own field and no situation. Clone gives a same-typed copy.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class PlayPlusTagCollection : TagCollection
    {
        public PlayPlusTagCollection()
        {
        }
        private PlayPlusTagCollection(PlayPlusTagCollection tagCollection)
            : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new PlayPlusTagCollection(this);
        }

        public int GetPlayPlusCount(AIVirtualCard tagOwner, List<int> playPtn)
        {
            // A null owner or an empty collection gives 0 extra plays.
            if (tagOwner == null | !HasTag)
            {
                return 0;
            }

            int num = 0;
            AIVirtualField selfField = tagOwner.SelfField;
            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag aIPlayTag = TagList[i];
                if (aIPlayTag.CheckCondition(tagOwner, playPtn, selfField, null))
                {
                    // The cast drops the fraction before summing. Passing values 1.5 and 1.5 give
                    // 2, not 3.
                    num += (int)aIPlayTag.EvalArg(tagOwner, playPtn, selfField, null, 0);
                }
            }
            return num;
        }

    }
}
