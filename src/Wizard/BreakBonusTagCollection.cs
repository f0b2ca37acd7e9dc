/*
 * Sums a break bonus for a card and a play pattern. Each tag whose condition passes on the owner's
 * own field adds its argument at index 0 to the total. A null owner or an empty collection returns
 * 0 before any tag is read.
 */
using System.Collections.Generic;


namespace Wizard
{
    public class BreakBonusTagCollection : TagCollection
    {
        public BreakBonusTagCollection()
        {
        }

        private BreakBonusTagCollection(BreakBonusTagCollection param) : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new BreakBonusTagCollection(this);
        }

        public float GetBreakBonus(AIVirtualCard tagOwner , List<int> playPtn)
        {
            if ((tagOwner == null) || (!HasTag))
            {
                return 0f;
            }

            float resultValue = 0f;

            AIVirtualField verifyField = tagOwner.SelfField;

            int tagCount = TagList.Count;
            for (int i = 0; i < tagCount; i++)
            {
                AIPlayTag tag = TagList[i];
                // This check comes before CheckCondition, so a holding tag is neither checked nor
                // evaluated. If no tag passes, the sum stays 0.
                if (tag.IsHoldingEVAL())
                {
                    // 迂闊に評価してはいけないタグは打たない
                    continue;
                }
                if (tag.CheckCondition(tagOwner, playPtn, verifyField, null))
                {
                    resultValue += tag.EvalArg(tagOwner, playPtn, verifyField , null , 0);
                }
            }

            return resultValue;
        }
    }
}
