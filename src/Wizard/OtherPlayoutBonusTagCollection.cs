/*
 * Adds up an integer playout damage bonus against a target card from each tag whose condition
 * passes. Each passing tag's arguments are read as an AIOtherPlayoutDamageBonus, which supplies
 * the amount. Clone keeps the concrete type through the private copy constructor.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class OtherPlayoutBonusTagCollection : TagCollection
    {
        public OtherPlayoutBonusTagCollection()
        {
        }

        private OtherPlayoutBonusTagCollection(OtherPlayoutBonusTagCollection param)
            : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new OtherPlayoutBonusTagCollection(this);
        }

        public int GetPlayoutDamageBonus(AIVirtualCard tagOwner, AIVirtualCard targetCard, AIVirtualField field, List<int> playPtn)
        {
            // A dead target gets no bonus, just like a missing target or an empty collection.
            if (!HasTag || targetCard == null || targetCard.IsDead)
            {
                return 0;
            }

            int num = 0;

            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag aIPlayTag = TagList[i];
                if (!aIPlayTag.CheckCondition(tagOwner, playPtn, field, null))
                {
                    continue;
                }
                AIOtherPlayoutDamageBonus aIOtherPlayoutDamageBonus = aIPlayTag.ArgumentExpressions as AIOtherPlayoutDamageBonus;
                // Integer sum. Passing tags worth 2 and 3 give 5 damage.
                num = num + aIOtherPlayoutDamageBonus.GetPlayoutDamageBonus(tagOwner, targetCard, field, playPtn);
            }

            return num;
        }

    }
}
