/*
 * Sums a float play limit from the owner's passing tags. The limit only applies while the owner is
 * alive and not yet on the field. Evaluation uses the owner's own field and no situation info.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class PlayLimitTagCollection : TagCollection
    {
        public PlayLimitTagCollection()
        {
        }
        private PlayLimitTagCollection(PlayLimitTagCollection tagCollection)
            : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new PlayLimitTagCollection(this);
        }

        public float GetPlayLimit(AIVirtualCard tagOwner, List<int> playPtn)
        {
            // A card that is dead, missing or already on the field has limit 0. The same happens
            // when there are no tags.
            if (tagOwner == null || tagOwner.IsDead || tagOwner.IsOnField || !HasTag)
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
                    // Values add up: limits 1 and 2 give 3.
                    num = num + aIPlayTag.EvalArg(tagOwner, playPtn, selfField, null, 0);
                }
            }

            return num;
        }

    }
}
