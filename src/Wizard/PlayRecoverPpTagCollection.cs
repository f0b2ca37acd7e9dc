/*
 * Totals the PP a play recovers from the owner's passing tags, considering only tags with
 * AIPlayRecoverPP arguments. The tag's filter over the ally hand must then accept the played card
 * before the tag contributes its amount. Evaluation uses the owner's own field and the caller's
 * situation.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class PlayRecoverPpTagCollection : TagCollection
    {
        public PlayRecoverPpTagCollection()
        {
        }
        private PlayRecoverPpTagCollection(PlayRecoverPpTagCollection param)
            : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new PlayRecoverPpTagCollection(this);
        }

        public int GetPlayRecoverPp(AIVirtualCard tagOwner, AIVirtualCard playCard, List<int> playPtn, AISituationInfo situation)
        {
            int num = 0;

            // Recovery is 0 for a dead or missing owner, or when there are no tags.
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
                    AIPlayRecoverPP aIPlayRecoverPP = aIPlayTag.ArgumentExpressions as AIPlayRecoverPP;
                    // GetFilteredCards acts as a boolean gate here. It receives the played card
                    // and the ally hand of the owner's field, and a false result skips the tag.
                    if (aIPlayRecoverPP != null && aIPlayRecoverPP.GetFilteredCards(tagOwner, playCard, selfField, playPtn, selfField.AllyHandCards, situation))
                    {
                        // Amounts from all passing tags add together: 1 and 2 recover 3.
                        num += aIPlayRecoverPP.GetPlayRecoverPp(tagOwner, playPtn, selfField, situation);
                    }
                }
            }

            return num;
        }

    }
}
