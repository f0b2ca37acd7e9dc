/*
 * Sums a numeric banish bonus from the held tags. Each tag is evaluated against its owner's own
 * field, and its argument value is added only when that tag's condition passes.
 */
using AI.LogicExpression;
using System.Collections.Generic;

namespace Wizard
{
    public class BanishBonusTagCollection : TagCollection
    {

        public BanishBonusTagCollection()
        {
        }
        private BanishBonusTagCollection(BanishBonusTagCollection tagCollection)
            : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new BanishBonusTagCollection(this);
        }

        public float GetBanishBonus(AIVirtualCard tagOwner, List<int> playPtn)
        {
            // A null owner or an empty collection yields 0. With two passing tags evaluating to
            // 1.5 and 2, the result is 3.5.
            if (tagOwner == null || !HasTag) return 0;

            float retVal = 0f;
            AIVirtualField ownerFeild = tagOwner.SelfField;
            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag tag = TagList[i];
                if (tag.CheckCondition(tagOwner, playPtn, ownerFeild, null))
                    retVal += tag.EvalArg(tagOwner, playPtn, ownerFeild, null);
            }
            return retVal;
        }
    }
}
