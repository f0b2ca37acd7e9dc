/*
 * Answers whether any tag's condition holds for the owner on the given field and play pattern. Tag
 * arguments are never evaluated. Clone yields a same-typed copy.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class PlagueCityTagCollection : TagCollection
    {
        public PlagueCityTagCollection()
        {
        }
        private PlagueCityTagCollection(PlagueCityTagCollection param)
            : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new PlagueCityTagCollection(this);
        }

        public bool IsPlagueCity(AIVirtualCard owner, AIVirtualField field, List<int> playPtn)
        {
            if (!HasTag)
            {
                return false;
            }

            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag aIPlayTag = TagList[i];
                // The first passing tag ends the search, so later conditions are not evaluated.
                if (aIPlayTag.CheckCondition(owner, playPtn, field, null))
                {
                    return true;
                }
            }

            return false;
        }

    }
}
