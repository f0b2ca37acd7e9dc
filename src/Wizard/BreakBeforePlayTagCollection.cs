/*
 * Decides whether a card's break-before-play tags apply to a play pattern. It returns true as soon
 * as any held tag's condition passes on the owner's own field, with no situation given. A null
 * owner or an empty collection gives false.
 */
using System.Collections.Generic;


namespace Wizard
{
    public class BreakBeforePlayTagCollection : TagCollection
    {
        public BreakBeforePlayTagCollection()
        {
        }

        private BreakBeforePlayTagCollection(BreakBeforePlayTagCollection param) : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new BreakBeforePlayTagCollection(this);
        }

        public bool EnabledBreakBeforePlay(AIVirtualCard tagOwner, List<int> playPtn)
        {
            if ((tagOwner == null) || (!HasTag))
            {
                return false;
            }

            // Conditions are checked against the owner's SelfField, not a field passed in by the
            // caller.
            AIVirtualField verifyField = tagOwner.SelfField;

            int tagCount = TagList.Count;
            for (int i = 0; i < tagCount; i++)
            {
                if (TagList[i].CheckCondition(tagOwner, playPtn, verifyField, null))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
