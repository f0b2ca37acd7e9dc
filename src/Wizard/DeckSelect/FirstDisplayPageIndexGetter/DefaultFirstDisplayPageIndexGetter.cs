using System.Collections.Generic;

namespace Wizard.DeckSelect.FirstDisplayPageIndexGetter
{
    /// <summary>
    /// The page holding the deck to show first; without one, the first page of the format; else the first page.
    /// </summary>
    public class DefaultFirstDisplayPageIndexGetter : IFirstDisplayPageIndexGetter
    {
        public int Get(List<DeckSelectUI.PageData> pageList, Format viewFormat, DeckData primaryDisplayDeck, bool canUseNonPossessionCard)
        {
            if (primaryDisplayDeck != null)
            {
                int deckPage = pageList.FindIndex(p => p.DeckViewList.Exists(v => v.Deck == primaryDisplayDeck));
                if (deckPage >= 0)
                {
                    return deckPage;
                }
            }
            int formatPage = pageList.FindIndex(p => p.Format == viewFormat);
            return formatPage >= 0 ? formatPage : 0;
        }
    }
}
