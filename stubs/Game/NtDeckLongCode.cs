// Stand-in for the game's long deck code codec (not the real one): its format is not in the
// scripts, so no code is read here; every code is refused as invalid.
using System;

namespace Zenvalor
{
    public static class NtDeckLongCode
    {
        public static DeckBuilder.GetDeckDataFromCode ConvToCardList(string code)
        {
            throw new FormatException("deck long code not readable: " + code);
        }

        /// <summary>A plain text code of the deck (class, type, cards, sub class), not the game's format.</summary>
        public static string ConvToLongCode(int clan, int deckType, int[] cardIds, int subClan)
        {
            return clan + "." + deckType + "." + subClan + "." + string.Join(".", cardIds);
        }
    }
}
