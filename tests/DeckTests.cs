/*
 * Builds decks and deck groups in memory, with no server, and opens the deck select dialog and the
 * complete deck decide dialog directly. The tests check the dialog's paging, its format switch,
 * the card list it shows and the decide callback. The constructor runs before each test, as xUnit
 * creates a new instance per test: it builds the game managers, sets Rotation as the current
 * format and clears recommended decks. Deck makes every test deck, with made-up card ids.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>Deck selection: the deck select dialog, the decide dialogs and the decision panels.</summary>
public class DeckTests : TestWorld
{
    public DeckTests()
    {
        BuildGameManagers();
        Data.CurrentFormat = Format.Rotation;
        GameMgr.GetIns().GetDataMgr().m_RecommendDeckDataDict.Clear();
    }

    /// <summary>
    /// The class id is 1 + id % 8, so it falls in 1..8; for example, id 10 gives class 3. The cards
    /// are ids 100 up to 100 + cardCount − 1.
    /// </summary>
    internal static DeckData Deck(Format format, int id, int cardCount, DeckAttributeType type = DeckAttributeType.CustomDeck)
    {
        var deck = new DeckData(format, type);
        deck.SetDeckID(id);
        deck.SetDeckClassID(1 + id % 8);
        deck.SetDeckName("deck " + id);
        deck.SetCardIdList(Enumerable.Range(100, cardCount).ToList(), false);
        return deck;
    }

    private static DeckUI[] ShownDeckTiles(DialogBase dialog)
    {
        // The table in view stands at the origin; the other waits outside.
        var table = dialog.GetComponentsInChildren<UIGrid>().Single(g => g.transform.localPosition == Vector3.zero);
        // Only the tiles of the table at the origin count, so the waiting table's decks are not
        // included.
        return table.GetComponentsInChildren<DeckUI>().ToArray();
    }

    /// <summary>
    /// Ten rotation decks opened at the tenth give two pages, with the second showing a single
    /// tile, so the first page holds nine.
    /// </summary>
    [Fact]
    public void DeckSelectDialogOpensOnThePageOfTheGivenDeckAndReportsTheClickedDeck()
    {
        var rotation = Enumerable.Range(1, 10).Select(i => Deck(Format.Rotation, i, 40)).ToList();
        var unlimited = new List<DeckData> { Deck(Format.Unlimited, 20, 40) };
        var data = new DeckGroupListData(new List<DeckGroup> {
            new DeckGroup(Format.Rotation, DeckAttributeType.CustomDeck, rotation),
            new DeckGroup(Format.Unlimited, DeckAttributeType.CustomDeck, unlimited) });
        DeckData chosen = null;

        var select = DeckSelectUIDialog.Create("decks", data, Format.Rotation, DeckSelectUIDialog.eFormatChangeUIType.NormalFormatOnly, false,
            (dialog, deck) => chosen = deck, new DeckSelectUI.InitOptions { PrimaryFirstDisplayDeck = rotation[9] });
        Assert.True(Engine.RunUntil(() => select.Dialog.gameObject.activeSelf, 10));

        var indicator = select.Dialog.GetComponentsInChildren<UIPageIndicator>().Single(p => p.gameObject.activeInHierarchy);
        Assert.Equal(2, indicator.PageCount);
        Assert.Equal(2, indicator.CurrentPage);
        var tiles = ShownDeckTiles(select.Dialog);
        Assert.Single(tiles);
        // SendMessage("OnClick") runs the tile's NGUI click handler, which reports that deck to
        // the callback.
        tiles[0].gameObject.SendMessage("OnClick");
        Assert.Same(rotation[9], chosen);

        // The Unlimited button lists that format's decks only.
        var unlimitedButton = select.Dialog.GetComponentInChildren<FormatChangeUI>().GetComponentsInChildren<UIButton>().Single(b => b.name == "UnlimitedButton");
        Assert.True(unlimitedButton.gameObject.activeInHierarchy);
        unlimitedButton.gameObject.SendMessage("OnClick");
        // Three frames let the switch to Unlimited rebuild the tables before the page count is
        // read.
        Engine.RunFrames(3);
        // The single unlimited deck fits on one page.
        Assert.Equal(1, select.Dialog.GetComponentsInChildren<UIPageIndicator>().Single(p => p.gameObject.activeInHierarchy).PageCount);
    }

    [Fact]
    public void CompleteDeckDialogShowsTheDecksCardsThenDecides()
    {
        // The flag is set only if the deck list closes without a selection, so it shows whether
        // deciding closed it that way.
        var deckList = UIManager.GetInstance().CreateDialogClose();
        bool listClosedWithoutSelect = false;
        deckList.onCloseWithoutSelect = () => listClosedWithoutSelect = true;
        var deck = Deck(Format.Windfall, 3, 40);
        int decided = 0;

        var complete = CompleteDeckDecideDialog.CreateForSingleDeck(deckList, deck, true, () => decided++);
        // The deck's made-up cards are not in the card master, which the QR code is made of.
        complete.DecisionUI.IsCanShowQRCode = false;
        Engine.Frame();
        Assert.Equal("deck 3", complete.DecisionUI.DeckName);

        // Button 1 opens the card list and hides the decide dialog until the list closes.
        complete.Dialog.ClickButton(1);
        UICardList cardList = null;
        Assert.True(Engine.RunUntil(() => (cardList = Object.FindObjectOfType<UICardList>()) != null && cardList._loadingEnd, 10));
        Assert.Equal(deck.GetCardIdList(), cardList.CardIdList);
        Assert.Equal(30, cardList.MaxPage);
        Assert.False(complete.Dialog.gameObject.activeSelf);
        // Closing the list brings the decide dialog back and removes the UICardList.
        cardList.GetComponentsInChildren<UIButton>().Single(b => b.name == "CloseButton").gameObject.SendMessage("OnClick");
        Engine.Frame();
        Assert.True(complete.Dialog.gameObject.activeSelf);
        Assert.Null(Object.FindObjectOfType<UICardList>());

        // Deciding is clicked twice, but the callback is counted once.
        complete.Dialog.ClickButton(0);
        complete.Dialog.ClickButton(0);
        Assert.Equal(1, decided);
        Assert.False(listClosedWithoutSelect);
    }
}
