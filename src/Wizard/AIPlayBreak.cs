/*
 * Decides whether a played card triggers a break effect by matching the owner itself against the
 * filters, with the ally hand as the candidate cards.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class AIPlayBreak : AIFiltersArgument
    {
        public AIPlayBreak(string text) : base(text)
        {
        }

        public bool IsPlayBreak(AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISituationInfo situation)
        {
            if (AIFilteringUtility.CheckMatchTargetFiltering(owner, field.AllyHandCards, Filters, playPtn, owner, situation))
            {
                return true;
            }

            return false;
        }
    }
}
