/*
 * Returns the summed float break bonus that the owner's passing tags grant against a target card.
 * Each tag's arguments are evaluated as an AIOtherBreakBonus. Clone copies the base tag data into
 * a new instance of this type through the private copy constructor.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class OtherBreakBonusTagCollection : TagCollection
    {
        public OtherBreakBonusTagCollection()
        {
        }

        private OtherBreakBonusTagCollection(OtherBreakBonusTagCollection param)
            : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new OtherBreakBonusTagCollection(this);
        }

        public float GetOtherBreakBonus(AIVirtualCard tagOwner, AIVirtualCard targetCard, AIVirtualField field, List<int> playPtn, bool useIgnoreInBattle)
        {
            // Returns 0 before any condition is checked when the collection is empty or there is
            // no target.
            if (!HasTag || targetCard == null)
            {
                return 0f;
            }

            float num = 0f;

            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag aIPlayTag = TagList[i];
                if (!aIPlayTag.CheckCondition(tagOwner, playPtn, field, null))
                {
                    continue;
                }
                AIOtherBreakBonus aIOtherBreakBonus = aIPlayTag.ArgumentExpressions as AIOtherBreakBonus;
                // Bonuses add up: two passing tags worth 1.5 and 2 give 3.5.
                num = num + aIOtherBreakBonus.GetBonusValue(tagOwner, targetCard, field, playPtn, useIgnoreInBattle);
            }

            return num;
        }

    }
}
