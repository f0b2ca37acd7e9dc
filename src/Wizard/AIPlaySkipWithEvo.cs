/*
 * Filter arguments for skipping with evolve: candidates are the ally's in-play cards, and
 * filtering goes through the follower-only routine, passing isBlockDead along.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class AIPlaySkipWithEvo : AIFiltersArgument
    {
        public AIPlaySkipWithEvo(string text) : base(text)
        {
        }

        public override List<AIVirtualCard> GetFilteredTargets(List<AIVirtualCard> candidates, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation, bool isBlockDead = true)
        {
            return AIFilteringUtility.FilteringForFollowerOnly(candidates, tagOwner, Filters, playPtn, situation, isBlockDead);
        }
        
        protected override List<AIVirtualCard> GetCandidateRange(AIVirtualField field)
        {
            return field.AllyInplayCards;
        }
    }
}
