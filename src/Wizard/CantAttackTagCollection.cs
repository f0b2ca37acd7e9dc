/*
 * Reports whether a card is kept from attacking for a play pattern. It returns true as soon as any
 * tag's condition passes on the owner's own field with the given situation. A null or dead owner,
 * or an empty collection, gives false.
 */
using System.Collections.Generic;


namespace Wizard
{
    public class CantAttackTagCollection : TagCollection
    {
        public CantAttackTagCollection()
        {
        }

        private CantAttackTagCollection(CantAttackTagCollection tagCollection) : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new CantAttackTagCollection(this);
        }

        public bool IsCantAttack(AIVirtualCard tagOwner, List<int> playPtn , AISituationInfo situation)
        {
            if ((tagOwner == null) || (tagOwner.IsDead) || (!HasTag))
            {
                return false;
            }

            AIVirtualField verifyField = tagOwner.SelfField;

            int tagCount = TagList.Count;
            for (int i = 0; i < tagCount; i++)
            {
                if (TagList[i].CheckCondition(tagOwner, playPtn, verifyField , situation))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
