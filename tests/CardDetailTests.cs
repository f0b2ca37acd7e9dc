/*
 * Reaches the home screen's card list through a game server object and drives its filter dialog,
 * off buttons, credits and art view with clicks and touches. The comment manager and the
 * licensed-version master are driven through their methods after a game scene is built. Helpers
 * look up parts by member or object name and list the grid's active children, so the checks
 * compare card names and keyword labels. Texts swaps the text root for a temporary folder, and
 * Dispose puts back every static setting the tests change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;
using Zenvalor;
using static CompetitionTests;

/// <summary>The card list's keyword filter and the card detail's credits and art view, reached from the home
/// screen; the forum comment counts (no line of the project calls them: README, card detail) and the
/// licensed card versions' rules, driven directly.</summary>
public class CardDetailTests : TestWorld
{
    /// <summary>
    /// The root is saved here because Texts replaces this static path, and Dispose restores it.
    /// </summary>
    private readonly string _savedRoot = Resources.RootPath;

    /// <summary>
    /// Resets each static a test here changes: the text root, the licensed-version switch and the
    /// touch list. Without this, the next test would start with them set.
    /// </summary>
    public override void Dispose()
    {
        Resources.RootPath = _savedRoot;
        Certification.IsBanshuOpen = false;
        Input.Touches.Clear();
        base.Dispose();
    }

    private static void Texts(string lines)
    {
        Resources.RootPath = Path.Combine(Path.GetTempPath(), "carddetail-texts-" + System.Guid.NewGuid());
        Directory.CreateDirectory(Path.Combine(Resources.RootPath, "Text"));
        // The Csv folder is linked to the build output's Resources/Csv rather than copied, so the
        // shipped CSV data is still found under the new root while Text holds only the given
        // lines.
        Directory.CreateSymbolicLink(Path.Combine(Resources.RootPath, "Csv"), Path.Combine(AppContext.BaseDirectory, "Resources", "Csv"));
        File.WriteAllText(Path.Combine(Resources.RootPath, "Text/SystemText.txt"), lines);
        Data.SystemText.Initialize();
    }

    private static void GameScene()
    {
        TitleLoginQueueTests.BuildGameScene();
    }

    /// <summary>
    /// Finds the keyword row by its KeyWord and returns its toggle; First throws if the keyword is
    /// not listed, failing the test.
    /// </summary>
    private static UIToggle Toggle(CardDetailFilterDialog filter, string keyword)
    {
        return filter.GetComponentsInChildren<CardDetailFilterKeyWord>().First(k => k.KeyWord == keyword).GetComponentInChildren<UIToggle>();
    }

    /// <summary>The card list's filter dialog, opened by its filter button.</summary>
    private static CardDetailFilterDialog OpenFilter(CardAllListUI list)
    {
        Get<UIButton>(list, "_filterButton").OnClick();
        Engine.Frame();
        // Single also checks that exactly one filter dialog exists after the click.
        return UnityEngine.Object.FindObjectsOfType<CardDetailFilterDialog>().Single();
    }

    private static string[] Shown(CardAllListUI list)
    {
        // A card counts as shown only while its grid object is active; the names come back in the
        // grid's child order.
        return Get<UIGrid>(list, "_grid").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
    }

    private static CardDetailFilterOffButton[] OffButtons(CardAllListUI list)
    {
        return Get<UIGrid>(list, "_filterOffButtonGrid").GetComponentsInChildren<CardDetailFilterOffButton>();
    }

    [Fact]
    public void CardListFilterShowsTheCardsWithEveryKeywordCheckedAndAnOffButtonTakesOneOut()
    {
        using var server = new GameServerStandIn();
        var list = ViewsTests.OpenCardList(server);
        var filter = OpenFilter(list);

        // The shipped keyword master's keywords that the listed cards' texts hold: no card has Bane.
        Assert.Equal("Card_0227", filter.Dialog.Title);
        Assert.Equal(new[] { "Ward", "Rush" }, filter.GetComponentsInChildren<CardDetailFilterKeyWord>().Select(k => k.KeyWord));
        Toggle(filter, "Rush").SendMessage("OnClick");
        Engine.Frame();
        // With Rush checked, one card remains; adding Ward leaves none, because a card must hold
        // every checked keyword.
        Assert.Equal(new[] { "Card_100011020" }, Shown(list));
        Assert.Equal(Se.TYPE.SYS_FILTER_KEYWORD_ON, GameMgr.GetIns().GetSoundMgr().LastSe);
        Toggle(filter, "Ward").SendMessage("OnClick");
        Engine.Frame();
        Assert.Empty(Shown(list));
        // After the dialog's first button, the list has one off button for each checked keyword,
        // in the order Ward, Rush.
        filter.Dialog.ClickButton(0);
        Engine.Frame();

        var offs = OffButtons(list);
        Assert.Equal(new[] { "Ward", "Rush" }, offs.Select(o => o.GetComponentInChildren<UILabel>().text));
        // offs[0] is Ward's button; pressing it leaves only Rush checked, so the list returns to
        // the one Rush card.
        offs[0].GetComponentInChildren<UIButton>().OnClick();
        Engine.Frame();
        Assert.Equal(new[] { "Card_100011020" }, Shown(list));
        Assert.Equal(new[] { "Rush" }, OffButtons(list).Select(o => o.GetComponentInChildren<UILabel>().text));

        // Opened again, the dialog has the list's keywords checked; its reset shows every card again.
        filter = OpenFilter(list);
        Assert.True(Toggle(filter, "Rush").value);
        Assert.False(Toggle(filter, "Ward").value);
        filter.GetComponentsInChildren<UIButton>(true).First(b => b.name == "_resetButton").SendMessage("OnClick");
        Engine.Frame();
        // Six is the whole list once no keyword is checked.
        Assert.Equal(6, Shown(list).Length);
        Assert.Empty(OffButtons(list));
    }

    [Fact]
    public void FilterChangesThatEndWhereTheyStartedRaiseNoChange()
    {
        using var server = new GameServerStandIn();
        var filter = OpenFilter(ViewsTests.OpenCardList(server));
        int changes = 0;
        // Changes are counted from here, so clicking Ward on and then off again must raise
        // nothing.
        filter.OnChange += () => changes++;

        var ward = Toggle(filter, "Ward");
        ward.SendMessage("OnClick");
        ward.SendMessage("OnClick");
        Engine.Frame();

        Assert.Equal(0, changes);
    }

    private static CardCommentNtManager CommentManager(GameServerStandIn server)
    {
        // Writes two lines. The first is the comment page format, with {0}, {1} and {2} filled
        // from the short card id, the user name and the viewer id. The second points the counts
        // request at the server object's bbs/cards path.
        Texts("Nt_CardComment_001,http://forum.invalid/card?id={0}&name={1}&vid={2}\nNt_CardComment_002," + server.Url + "bbs/cards\n");
        GameScene();
        var manager = new CardCommentNtManager();
        // The coroutine needs a MonoBehaviour to run on. RunUntil stops once the reply is parsed,
        // once fetching ends, or after 200 frames, and its result is not checked.
        new GameObject("Runner").AddComponent<BattleCoroutine>().StartCoroutine(manager.sendGetCardCommentNumCoroutine());
        Engine.RunUntil(() => manager.isJsonCorrect || !manager.isGetingData, 200);
        return manager;
    }

    [Fact]
    public void CommentCountsAreCachedByShortCardId()
    {
        using var server = new GameServerStandIn();
        server.Put("bbs/cards", "{\"code\":200,\"extra\":[{\"cardid\":\"5\",\"replies\":3,\"thumbs\":7}]}");
        var manager = CommentManager(server);

        // The reply's cardid 5 matches card 100011010 but not 100011020, so counts are found
        // through a short id taken from the full one: 7 thumbs and 3 replies.
        Assert.True(manager.isHasCardCommnet(100011010));
        Assert.Equal(7, manager.getThumbNum(100011010));
        Assert.Equal(3, manager.getRepliesNum(100011010));
        Assert.False(manager.isHasCardCommnet(100011020));
        PlayerStaticData.UserName = "a&b=c";
        Certification.ViewerId = 42;
        // The user name is escaped, with & as %26 and = as %3D, while the short id 5 and viewer id
        // 42 go in as they are.
        Assert.Equal("http://forum.invalid/card?id=5&name=a%26b%3Dc&vid=42", manager.getCommentUrl(100011010));
    }

    [Fact]
    public void CommentReplyWithAnotherCodeKeepsTheCounts()
    {
        using var server = new GameServerStandIn();
        server.Put("bbs/cards", "{\"code\":200,\"extra\":[{\"cardid\":\"5\",\"replies\":3,\"thumbs\":7}]}");
        var manager = CommentManager(server);

        Assert.False(manager.parseJson("{\"code\":500,\"extra\":[]}"));
        Assert.Equal(7, manager.getThumbNum(100011010));
    }

    [Fact]
    public void LicensedVersionsReplaceCardsAndIconsOnlyWhenOpen()
    {
        // The master is a singleton, so it is deleted before and after the test to keep its state
        // from other tests out and its state from this test in.
        CardCNBanshuMaster.DeleteInstance();
        GameScene();
        // Card 900 carries the tiling and offset that the lookups return once the versions are
        // open. While IsBanshuOpen is false, ids and icon names come back unchanged.
        CardMaster.GetInstance(CardMaster.CardMasterId.Default).AddCardParameter(new CardParameter { CardId = 900, NormalTilling = new Vector2(2, 3), EvolOffset = new Vector2(4, 5) });
        var master = CardCNBanshuMaster.GetInstance();
        var icons = ZenvaLorBanshuBattleIconReplaceMgr.GetInstance();

        Assert.Equal(100, master.GetCardCNBanshuIdFromId(100));
        Assert.Equal("battle_notice_status_05", icons.GetKuluTouSkillIconReplace("battle_notice_status_05"));

        Certification.IsBanshuOpen = true;
        Assert.Equal(900, master.GetCardCNBanshuIdFromId(100));
        Assert.Equal(101, master.GetCardCNBanshuIdFromId(101));
        // The tiling and offset come from card 900's NormalTilling and EvolOffset, not from the
        // passed defaults Vector2.one and Vector2.zero.
        Assert.Equal(new Vector2(2, 3), master.GetCardCNBanshuTilling(100, Vector2.one, false));
        Assert.Equal(new Vector2(4, 5), master.GetCardCNBanshuOffset(100, Vector2.zero, true));
        Assert.Equal("battle_notice_status_07", icons.GetKuluTouSkillIconReplace("battle_notice_status_05"));
        CardCNBanshuMaster.DeleteInstance();
    }

    [Fact]
    public void CardDetailCreditsTheCardAndItsArtButtonShowsTheArtThatZoomsWithTwoFingersAndClosesOnClick()
    {
        using var server = new GameServerStandIn();
        var list = ViewsTests.OpenCardList(server);
        var cards = Get<UIGrid>(list, "_grid").transform.Cast<Transform>().ToList();
        var detail = Get<CardDetailUI>(list, "_cardDetail");
        var credits = Get<ZenvalorCVandIllustrator>(detail, "_cvAndIllustrator");

        // The card master's credits of the card tapped: the voice after its prefix; none for a card without.
        cards[1].SendMessage("OnClick");
        Engine.Frame();
        Assert.Equal(new[] { "Card_0149Voice A", "Artist B" }, credits.GetComponentsInChildren<UILabel>().Select(l => l.text));
        cards[0].SendMessage("OnClick");
        Engine.Frame();
        // Card 0 has no credits, so both labels are emptied instead of keeping card 1's names.
        Assert.Equal(new[] { "", "" }, credits.GetComponentsInChildren<UILabel>().Select(l => l.text));

        var art = Get<ZenvalorDetailIllustrate>(detail, "_detailIllustrate");
        Assert.False(art.gameObject.activeSelf);
        Get<UIButton>(detail, "_illustrateButton").OnClick();
        var texture = art.GetComponentInChildren<UITexture>();
        Engine.RunFrames(60);
        // The art view sets the texture's height to the screen width, and the loaded texture is
        // named after the card id.
        Assert.Equal(Screen.width, texture.height);
        Assert.Equal("100011010", texture.mainTexture.name);

        // Two fingers spreading 200 px apart on one frame: both pinch passes add 0.1 to 0.8.
        Input.Touches.Add(new Touch { position = new Vector2(10, 0) });
        Input.Touches.Add(new Touch { position = new Vector2(110, 0) });
        Engine.Frame();
        Input.Touches[1] = new Touch { position = new Vector2(310, 0) };
        Engine.Frame();
        Input.Touches.Clear();
        // The scale is compared to three decimal places because it is the float sum of two 0.1
        // steps.
        Assert.Equal(1.0f, texture.transform.localScale.x, 3);

        texture.SendMessage("OnClick");
        Engine.RunFrames(60);
        Assert.False(art.gameObject.activeSelf);
        Assert.Null(texture.mainTexture);
    }
}
