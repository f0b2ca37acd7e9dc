/*
 * Counts the cards a play draws by summing the first argument of each tag whose condition passes
 * for the owner. Evaluation uses the owner's own field and the caller's situation. Clone keeps the
 * concrete type.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class PlayDrawTagCollection : TagCollection
    {
        public PlayDrawTagCollection()
        {
        }

        private PlayDrawTagCollection(PlayDrawTagCollection tagCollection)
            : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new PlayDrawTagCollection(this);
        }

        public int GetPlayDrawCount(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
        {
            // A null owner or an empty collection draws nothing.
            if (tagOwner == null || !HasTag)
            {
                return 0;
            }

            int num = 0;
            AIVirtualField selfField = tagOwner.SelfField;

            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag aIPlayTag = TagList[i];
                if (aIPlayTag.CheckCondition(tagOwner, playPtn, selfField, situation))
                {
                    // Each value is cast to int, which truncates toward zero before adding. 1.9
                    // counts as 1, so passing values 1.9 and 2.2 give 3.
                    num += (int)aIPlayTag.EvalArg(tagOwner, playPtn, selfField, situation, 0);
                }
            }
            return num;
        }

    }
}
