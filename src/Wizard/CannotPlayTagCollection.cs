/*
 * Reports whether a card is barred from being played. A tag counts only when its condition passes,
 * checked against the field's BestPlayPtn and the situation, and its AICannotPlay argument also
 * reports cannot-play. The first such tag ends the search with true, and an empty collection gives
 * false.
 */
using System.Collections.Generic;


namespace Wizard
{
    public class CannotPlayTagCollection : TagCollection
    {
        public CannotPlayTagCollection()
        {
        }

        private CannotPlayTagCollection(CannotPlayTagCollection tagCollection) : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new CannotPlayTagCollection(this);
        }

        public bool IsCannotPlay(AIVirtualCard owner , AIVirtualField field , AISituationInfo situation)
        {
            if (!HasTag)
            {
                return false;
            }

            List<int> verifyPlayPtn = field.BestPlayPtn;
            int tagCount = TagList.Count;
            for(int i = 0; i < tagCount; i++)
            {
                AIPlayTag tag = TagList[i];
                // The AICannotPlay check runs only after the condition passes, because && stops at
                // the first false operand.
                if(tag.CheckCondition(owner , verifyPlayPtn , field , situation) && (tag.ArgumentExpressions as AICannotPlay).IsCannotPlay(situation, field , owner))
                {
                    return true;
                }
            }

            return false;
        }

    }
}
