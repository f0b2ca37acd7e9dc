/*
 * Totals a clash bonus for a card. Every tag whose condition passes for the owner, play pattern
 * and given field adds its argument at index 0. If no tag passes, or none are held, the total is
 * 0.
 */
using System.Collections.Generic;


namespace Wizard
{
    public class ClashBonusTagCollection : TagCollection
    {
        public ClashBonusTagCollection()
        {
        }

        private ClashBonusTagCollection(ClashBonusTagCollection param) : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new ClashBonusTagCollection(this);
        }

        /// <summary>
        /// Unlike GetBreakBonus, this method has no null-owner guard and does not skip tags that
        /// hold an evaluation.
        /// </summary>
        public float GetClashBonus(AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn)
        {
            float resultValue = 0f;
            int tagCount = TagList.Count;
            for (int i = 0; i < tagCount; i++)
            {
                AIPlayTag tag = TagList[i];
                if (tag.CheckCondition(tagOwner, playPtn, field, null))
                {
                    resultValue += tag.EvalArg(tagOwner, playPtn, field, null, 0);
                }
            }
            return resultValue;
        }
    }
}
