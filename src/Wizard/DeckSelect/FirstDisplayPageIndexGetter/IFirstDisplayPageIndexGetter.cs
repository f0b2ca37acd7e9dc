/*
 * Chooses which deck-select page to show first from the page list, view format, primary deck, and
 * whether unowned cards are allowed.
 */
using System.Collections.Generic;

namespace Wizard.DeckSelect.FirstDisplayPageIndexGetter
{
    public interface IFirstDisplayPageIndexGetter
    {
        int Get(List<DeckSelectUI.PageData> pageList, Format viewFormat, DeckData primaryDisplayDeck, bool canUseNonPossessionCard);
    }
}
