/*
 * Decides whether a card's break-last tags apply to a play pattern. It returns true on the first
 * tag whose condition passes on the owner's own field, with no situation given. A null owner or an
 * empty collection gives false.
 */
using System.Collections.Generic;


namespace Wizard
{
    public class BreakLastTagCollection : TagCollection
    {
        public BreakLastTagCollection()
        {
        }

        private BreakLastTagCollection(BreakLastTagCollection param) : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new BreakLastTagCollection(this);
        }

        public bool EnabledBreakLast(AIVirtualCard tagOwner, List<int> playPtn)
        {
            if ((tagOwner == null) || (!HasTag))
            {
                return false;
            }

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
