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

/// <summary>Card filters, forum comment counts, licensed card versions and the card art views: no line of the
/// project creates or calls these parts (README, card detail), so the tests drive them directly.</summary>
public class CardDetailTests : TestWorld
{
    private readonly string _savedRoot = Resources.RootPath;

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
        Directory.CreateSymbolicLink(Path.Combine(Resources.RootPath, "Csv"), Path.Combine(AppContext.BaseDirectory, "Resources", "Csv"));
        File.WriteAllText(Path.Combine(Resources.RootPath, "Text/SystemText.txt"), lines);
        Data.SystemText.Initialize();
    }

    private static void GameScene()
    {
        TitleLoginQueueTests.BuildGameScene();
    }

    /// <summary>The shipped keyword master's two categories; only keywords of cards in the list are offered.</summary>
    private static CardDetailFilterDialog OpenFilter(List<string> saveList)
    {
        Texts("Card_0227,Filter\nCat_Skill,Skills\nCat_Other,Other\n");
        GameScene();
        var prefab = new GameObject("FilterDialog").AddComponent<CardDetailFilterDialog>().gameObject;
        var exist = new Dictionary<string, bool> { { "Ward", true }, { "Rush", true } };
        var filter = CardDetailFilterDialog.Create(prefab, saveList, exist);
        Engine.Frame();
        return filter;
    }

    private static UIToggle Toggle(CardDetailFilterDialog filter, string keyword)
    {
        return filter.GetComponentsInChildren<CardDetailFilterKeyWord>().First(k => k.KeyWord == keyword).GetComponentInChildren<UIToggle>();
    }

    [Fact]
    public void FilterDialogOffersKeywordsOfTheListAndReportsTheCheckedOnes()
    {
        var filter = OpenFilter(new List<string> { "Rush" });
        int changes = 0;
        filter.OnChange = () => changes++;

        Assert.Equal("Filter", filter.Dialog.Title);
        Assert.Equal(new[] { "Ward", "Rush" }, filter.GetComponentsInChildren<CardDetailFilterKeyWord>().Select(k => k.KeyWord));
        Assert.Equal(new[] { "Rush" }, filter.GetFilterList());

        Toggle(filter, "Ward").SendMessage("OnClick");
        Engine.Frame();
        Assert.Equal(1, changes);
        Assert.Equal(new[] { "Ward", "Rush" }, filter.GetFilterList());
        Assert.Equal(Se.TYPE.SYS_FILTER_KEYWORD_ON, GameMgr.GetIns().GetSoundMgr().LastSe);

        // The reset button clears every keyword; the list is then null, not empty.
        var reset = filter.GetComponentsInChildren<UIButton>(true).First(b => b.name == "_resetButton");
        reset.SendMessage("OnClick");
        Engine.Frame();
        Assert.Equal(2, changes);
        Assert.Null(filter.GetFilterList());
    }

    [Fact]
    public void FilterChangesThatEndWhereTheyStartedRaiseNoChange()
    {
        var filter = OpenFilter(new List<string> { "Rush" });
        int changes = 0;
        filter.OnChange = () => changes++;

        var ward = Toggle(filter, "Ward");
        ward.SendMessage("OnClick");
        ward.SendMessage("OnClick");
        Engine.Frame();

        Assert.Equal(0, changes);
    }

    [Fact]
    public void FilterOffButtonSendsItsKeyword()
    {
        var off = new GameObject("Off").AddComponent<CardDetailFilterOffButton>();
        var filterList = new List<string> { "Ward", "Rush" };
        off.OnClick = keyword => filterList.Remove(keyword);
        off.Initialize("Ward");
        Engine.Frame();

        off.GetComponentInChildren<UIButton>().OnClick();

        Assert.Equal("Ward", off.GetComponentInChildren<UILabel>().text);
        Assert.Equal(new[] { "Rush" }, filterList);
    }

    private static CardCommentNtManager CommentManager(GameServerStandIn server)
    {
        Texts("Nt_CardComment_001,http://forum.invalid/card?id={0}&name={1}&vid={2}\nNt_CardComment_002," + server.Url + "bbs/cards\n");
        GameScene();
        var manager = new CardCommentNtManager();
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

        Assert.True(manager.isHasCardCommnet(100011010));
        Assert.Equal(7, manager.getThumbNum(100011010));
        Assert.Equal(3, manager.getRepliesNum(100011010));
        Assert.False(manager.isHasCardCommnet(100011020));
        PlayerStaticData.UserName = "a&b=c";
        Certification.ViewerId = 42;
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
        CardCNBanshuMaster.DeleteInstance();
        GameScene();
        CardMaster.GetInstance(CardMaster.CardMasterId.Default).AddCardParameter(new CardParameter { CardId = 900, NormalTilling = new Vector2(2, 3), EvolOffset = new Vector2(4, 5) });
        var master = CardCNBanshuMaster.GetInstance();
        var icons = ZenvaLorBanshuBattleIconReplaceMgr.GetInstance();

        Assert.Equal(100, master.GetCardCNBanshuIdFromId(100));
        Assert.Equal("battle_notice_status_05", icons.GetKuluTouSkillIconReplace("battle_notice_status_05"));

        Certification.IsBanshuOpen = true;
        Assert.Equal(900, master.GetCardCNBanshuIdFromId(100));
        Assert.Equal(101, master.GetCardCNBanshuIdFromId(101));
        Assert.Equal(new Vector2(2, 3), master.GetCardCNBanshuTilling(100, Vector2.one, false));
        Assert.Equal(new Vector2(4, 5), master.GetCardCNBanshuOffset(100, Vector2.zero, true));
        Assert.Equal("battle_notice_status_07", icons.GetKuluTouSkillIconReplace("battle_notice_status_05"));
        CardCNBanshuMaster.DeleteInstance();
    }

    [Fact]
    public void CreditsShowVoiceAndIllustrator()
    {
        Texts("Card_0149,CV: \n");
        GameScene();
        var credits = new GameObject("Credits").AddComponent<ZenvalorCVandIllustrator>();
        Engine.Frame();

        credits.SetDataInfo("Voice A", "Artist B");
        var labels = credits.GetComponentsInChildren<UILabel>();
        Assert.Equal(new[] { "CV: Voice A", "Artist B" }, labels.Select(l => l.text));

        credits.SetDataInfo("", "Artist C");
        Assert.Equal(new[] { "", "Artist C" }, credits.GetComponentsInChildren<UILabel>().Select(l => l.text));
    }

    [Fact]
    public void ArtGrowsZoomsWithTwoFingersAndClosesOnClick()
    {
        GameScene();
        var art = new GameObject("Illustrate").AddComponent<ZenvalorDetailIllustrate>();
        Engine.Frame();
        Assert.False(art.gameObject.activeSelf);
        bool exited = false;
        art.OnExitDetailIllustrate = () => exited = true;

        var tex = new Texture2D(2, 2);
        art.StartIllustrateShowing(tex);
        var texture = art.GetComponentInChildren<UITexture>();
        Engine.RunFrames(60);
        Assert.Equal(Screen.width, texture.height);
        Assert.Same(tex, texture.mainTexture);

        // Two fingers spreading 200 px apart on one frame: both pinch passes add 0.1 to 0.8.
        Input.Touches.Add(new Touch { position = new Vector2(10, 0) });
        Input.Touches.Add(new Touch { position = new Vector2(110, 0) });
        Engine.Frame();
        Input.Touches[1] = new Touch { position = new Vector2(310, 0) };
        Engine.Frame();
        Input.Touches.Clear();
        Assert.Equal(1.0f, texture.transform.localScale.x, 3);

        texture.SendMessage("OnClick");
        Engine.RunFrames(60);
        Assert.True(exited);
        Assert.False(art.gameObject.activeSelf);
        Assert.Null(texture.mainTexture);
    }
}
