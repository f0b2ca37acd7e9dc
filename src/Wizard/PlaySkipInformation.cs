/*
 * Records which cards may still evolve when a play is skipped. Cards are added through
 * AddEvolutionPermittedCards and checked with IsEvoCardLegal, which matches by IsSameCard rather
 * than by reference.
 */
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
    public class PlaySkipInformation
    {
        /// <summary>
        /// Null until cards are first added, so an empty state and a null list behave the same.
        /// </summary>
        public List<AIVirtualCard> EvolutionPermittedCards;

        public bool HasEvolutionPermittedCards => EvolutionPermittedCards != null && EvolutionPermittedCards.Count > 0;

        public PlaySkipInformation()
        {
            EvolutionPermittedCards = null;
        }

        /// <summary>
        /// Passing no evolution card counts as legal. A given card is legal only if some permitted
        /// card is the same card.
        /// </summary>
        public bool IsEvoCardLegal(AIVirtualCard evoCard)
        {
            if (evoCard == null)
            {
                return true;
            }
            return HasEvolutionPermittedCards && EvolutionPermittedCards.Any(c => c.IsSameCard(evoCard));
        }

        /// <summary>
        /// Creates the list on first use. Repeated calls append, so duplicates are kept.
        /// </summary>
        public void AddEvolutionPermittedCards(List<AIVirtualCard> cards)
        {
            if (EvolutionPermittedCards == null)
            {
                EvolutionPermittedCards = new List<AIVirtualCard>();
            }

            EvolutionPermittedCards.AddRange(cards);
        }
    }
}
