/*
 * Combines rate tags multiplicatively into a battle bonus factor. It starts from 1 and multiplies
 * in each passing tag's evaluated argument, using the owner's own field.
 */
using AI.LogicExpression;
using System.Collections.Generic;

namespace Wizard
{
    public class BattleBonusRateTagCollection : TagCollection
    {

        public BattleBonusRateTagCollection()
        {
        }
        private BattleBonusRateTagCollection(BattleBonusRateTagCollection param)
            : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new BattleBonusRateTagCollection(this);
        }

        public float GetBattleBonusRate(AIVirtualCard tagOwner, List<int> playPtn)
        {
            float retRate = 1f;
            // Missing, dead or tagless owners get the neutral rate 1. Passing tags worth 1.2 and
            // 0.5 give 1 × 1.2 × 0.5 = 0.6.
            if (tagOwner == null || tagOwner.IsDead || !HasTag) return retRate;

            var ownerFeild = tagOwner.SelfField;
            for (int i = 0; i < TagList.Count; i++)
            {
                var tag = TagList[i];
                if (tag.CheckCondition(tagOwner, playPtn, ownerFeild, null))
                    retRate *= tag.EvalArg(tagOwner, playPtn, ownerFeild, null);
            }
            return retRate;
        }
    }
}
