/*
 * Clears the owner's IsSkillCantAttackClass flag when any held tag's condition passes for that
 * owner on the given field. Clone goes through the private copy constructor, so the copy keeps the
 * same tags.
 */
using AI.LogicExpression;
using System.Collections.Generic;

namespace Wizard
{
    public class AttackableClassTagCollection : TagCollection
    {

        public AttackableClassTagCollection()
        {
        }
        private AttackableClassTagCollection(AttackableClassTagCollection tagCollection)
            : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new AttackableClassTagCollection(this);
        }

        public void ChangeAttackableClassStatus(AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn)
        {
            // Dead owners, non-units and empty collections leave the flag untouched. The loop only
            // ever sets it to false and never sets it back to true.
            if (!this.HasTag || tagOwner.IsDead || !tagOwner.IsUnit) return;
            for (int i = 0; i < TagList.Count; i++)
            {
                if (TagList[i].CheckCondition(tagOwner, playPtn, field, null))
                    tagOwner.IsSkillCantAttackClass = false;
            }
        }
    }
}
