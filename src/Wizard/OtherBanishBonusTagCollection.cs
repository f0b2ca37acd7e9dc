/*
 * Adds up a float bonus for a target card from every tag whose condition holds for the tag owner.
 * Each passing tag's arguments are read as an AIOtherBreakBonus, which computes that tag's share.
 * Clone goes through the private copy constructor, so a copy keeps this concrete type.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class OtherBanishBonusTagCollection : TagCollection
    {
        public OtherBanishBonusTagCollection()
        {
        }
        private OtherBanishBonusTagCollection(OtherBanishBonusTagCollection tagCollection)
            : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new OtherBanishBonusTagCollection(this);
        }

        public float GetOtherBanishBonus(AIVirtualCard tagOwner, AIVirtualCard targetCard, AIVirtualField field, List<int> playPtn, bool useIgnoreInBattle)
        {
            // No tags or no target card means no bonus, so the tag conditions are never evaluated.
            if (!HasTag || targetCard == null)
            {
                return 0f;
            }

            float num = 0f;

            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag aIPlayTag = TagList[i];
                // Conditions get a null situation, so only the owner, the play pattern and the
                // field can decide them.
                if (!aIPlayTag.CheckCondition(tagOwner, playPtn, field, null))
                {
                    continue;
                }
                AIOtherBreakBonus aIOtherBreakBonus = aIPlayTag.ArgumentExpressions as AIOtherBreakBonus;
                num = num + aIOtherBreakBonus.GetBonusValue(tagOwner, targetCard, field, playPtn, useIgnoreInBattle);
            }

            return num;
        }
    }
}
