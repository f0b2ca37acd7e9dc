/*
 * Totals a float leave bonus for a target card over the tags whose conditions pass for the owner.
 * Every tag's arguments are read as an AIOtherBreakBonus and asked for its value. Clone returns a
 * same-typed copy built from the base tag data.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class OtherLeaveBonusTagCollection : TagCollection
    {
        public OtherLeaveBonusTagCollection()
        {
        }
        private OtherLeaveBonusTagCollection(OtherLeaveBonusTagCollection tagCollection)
             : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new OtherLeaveBonusTagCollection(this);
        }

        public float GetOtherLeaveBonus(AIVirtualCard tagOwner, AIVirtualCard targetCard, AIVirtualField field, List<int> playPtn, bool useIgnoreInBattle)
        {
            // With no tags or a null target, 0 is returned at once.
            if (!HasTag || targetCard == null)
            {
                return 0f;
            }

            float num = 0f;

            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag aIPlayTag = TagList[i];
                // Conditions are checked without situation info, with the caller's field rather
                // than the owner's own field.
                if (!aIPlayTag.CheckCondition(tagOwner, playPtn, field, null))
                {
                    continue;
                }
                AIOtherBreakBonus aIOtherBreakBonus = aIPlayTag.ArgumentExpressions as AIOtherBreakBonus;
                // Tags whose condition fails add nothing. Passing tags worth 1 and 0.5 give 1.5.
                num = num + aIOtherBreakBonus.GetBonusValue(tagOwner, targetCard, field, playPtn, useIgnoreInBattle);
            }

            return num;
        }
    }
}
