/*
 * Sums the first argument of every tag whose condition passes into a float play bonus. Evaluation
 * uses the owner's own field and the caller's situation. Clone returns a copy of the same type.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class PlayBonusTagCollection : TagCollection
    {
        public PlayBonusTagCollection()
        {
        }
        private PlayBonusTagCollection(PlayBonusTagCollection param)
            : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new PlayBonusTagCollection(this);
        }

        public float GetPlayBonus(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
        {
            float num = 0f;

            // Unlike the rate collection, a dead owner is not excluded here. Only a null owner or
            // no tags give 0.
            if (tagOwner == null || !HasTag)
            {
                return num;
            }

            AIVirtualField selfField = tagOwner.SelfField;

            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag aIPlayTag = TagList[i];
                if (aIPlayTag.CheckCondition(tagOwner, playPtn, selfField, situation))
                {
                    // Additive. Passing values 2 and -0.5 give 1.5.
                    num = num + aIPlayTag.EvalArg(tagOwner, playPtn, selfField, situation, 0);
                }
            }

            return num;
        }

    }
}
