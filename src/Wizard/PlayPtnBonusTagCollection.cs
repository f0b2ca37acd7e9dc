/*
 * Sums a float bonus tied to the play pattern from the owner's passing tags. Evaluation uses the
 * owner's own field and no situation info. Clone preserves the concrete type.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class PlayPtnBonusTagCollection : TagCollection
    {
        public PlayPtnBonusTagCollection()
        {
        }
        private PlayPtnBonusTagCollection(PlayPtnBonusTagCollection tagCollection)
            : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new PlayPtnBonusTagCollection(this);
        }

        public float GetPlayPtnBonus(AIVirtualCard tagOwner, List<int> playPtn)
        {
            // A dead or missing owner, or no tags, gives a bonus of 0.
            if (tagOwner == null || tagOwner.IsDead || !HasTag)
            {
                return 0f;
            }

            float num = 0f;
            AIVirtualField selfField = tagOwner.SelfField;
            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag aIPlayTag = TagList[i];
                if (aIPlayTag.CheckCondition(tagOwner, playPtn, selfField, null))
                {
                    // Bonuses accumulate: values 0.5 and 1 give 1.5.
                    num = num + aIPlayTag.EvalArg(tagOwner, playPtn, selfField, null, 0);
                }
            }
            return num;
        }

    }
}
