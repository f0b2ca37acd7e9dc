/*
 * Multiplies the owner's passing tag values into a play bonus rate. The rate starts at the neutral
 * value 1. Conditions and arguments are evaluated on the owner's own field with the caller's
 * situation.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class PlayBonusRateTagCollection : TagCollection
    {
        public PlayBonusRateTagCollection()
        {
        }
        private PlayBonusRateTagCollection(PlayBonusRateTagCollection param)
            : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new PlayBonusRateTagCollection(this);
        }

        public float GetPlayBonusRate(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
        {
            float num = 1f;

            // A missing or dead owner, or an empty collection, leaves the neutral rate 1 rather
            // than 0.
            if (tagOwner == null || tagOwner.IsDead || !HasTag)
            {
                return num;
            }

            AIVirtualField selfField = tagOwner.SelfField;

            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag aIPlayTag = TagList[i];
                if (aIPlayTag.CheckCondition(tagOwner, playPtn, selfField, situation))
                {
                    // Rates compound. Passing tags giving 1.5 and 0.5 yield 0.75, and any tag that
                    // evaluates to 0 makes the whole rate 0.
                    num = num * aIPlayTag.EvalArg(tagOwner, playPtn, selfField, situation, 0);
                }
            }

            return num;
        }

    }
}
