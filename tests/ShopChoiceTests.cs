using System.Linq;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The shop's starter class and skin pack card choices, and the deck skin list's random skin choice, pressed by clicks from the program's start.</summary>
public class ShopChoiceTests : TestWorld
{
    static T Get<T>(object target, string name) => MyPageBattleTests.Get<T>(target, name);

    static DialogBase Dialog(string title)
    {
        return Object.FindObjectsOfType<DialogBase>().Single(d => d.Title == Data.SystemText.Get(title));
    }

    // The open dialog whose body is the prefab of the path.
    static DialogBase Body(string path)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        return Object.FindObjectsOfType<DialogBase>().Single(d => d.ContentObj != null && d.ContentObj.name.StartsWith(name));
    }

    static Transform[] Items(DialogBase dialog)
    {
        return dialog.ContentObj.transform.Find("Grid").GetComponent<UIGrid>().GetChildList().ToArray();
    }

    static bool Marked(Transform item, string mark)
    {
        return item.Find(mark).gameObject.activeSelf;
    }

    // The shipped pack reply with its second pack, the starter pack, shown though it is bought with crystals, not tickets.
    static string PackInfo(string from, string to)
    {
        return ShippedReply("pack/info").Replace("\"is_hide_not_enough_buy\":1", "\"is_hide_not_enough_buy\":0").Replace(from, to);
    }

    // From the home screen: the footer's shop, its drum roll turned to the second pack, whose buy button is pressed.
    static void BuyTheSecondPack()
    {
        Click(UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Shop]);
        var gacha = (GachaUI)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        var layout = gacha.GetComponentInChildren<GachaPackAreaLayout>();
        Assert.True(Engine.RunUntil(() => layout.PurchaseButtons.Count > 0, 300));
        Click(Get<UIButton>(Get<ShopDrumrollScrollManager>(gacha, "_drumrollManager")._drumrollScrollManagaer, "_nextButton"));
        Assert.Equal("Starter", Get<UILabel>(layout, "_titleLabel").text);
        Click(layout.PurchaseButtons[0]);
    }

    static string PackOpenSent(GameServerStandIn server)
    {
        Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == "pack/open"), 300));
        return server.Received.Single(r => r.Key == "pack/open").Value;
    }

    [Fact]
    public void TheStarterPackIsBoughtForTheClassChosenByItsButton()
    {
        using (var server = new GameServerStandIn())
        {
            // Gacha crystals for the ten packs: the class choice opens at once.
            server.Put("pack/info", PackInfo("\"gacha_crystal_num\":0", "\"gacha_crystal_num\":5000"));
            Assert.True(BootToHome(server));
            BuyTheSecondPack();

            var choice = GachaShopTests.Content<StarterClassSelectDialog>().ContentObj.GetComponent<StarterClassSelectDialog>();
            var buttons = choice.GetComponentsInChildren<ClassSelectionButton>();
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, buttons.Select(b => b.ClassCharacterMasterData.class_id));
            Click(buttons[2]);
            // The chosen class alone is not darkened.
            Assert.Equal(new[] { 3 }, buttons.Where(b => !Get<GameObject>(b, "_darkMask").activeSelf).Select(b => b.ClassCharacterMasterData.class_id));

            Click(Get<UIButton>(choice, "_decideButton"));
            var sent = PackOpenSent(server);
            Assert.Contains("\"pack_id\":10002", sent);
            Assert.Contains("\"pack_num\":10", sent);
            Assert.Contains("\"class_id\":3", sent);
        }
    }

    [Fact]
    public void ASkinPacksCardTurnedOutByAClickIsLeftOutOfThePurchase()
    {
        using (var server = new GameServerStandIn())
        {
            // The second pack sold as a skin pack, its ten packs within the player's crystals.
            server.Put("pack/info", PackInfo("\"pack_type\":12,\"cost\":500", "\"pack_type\":9,\"cost\":10"));
            Assert.True(BootToHome(server));
            BuyTheSecondPack();
            // The player owns Goblin's skin: asked whether to leave such cards out, every card is kept.
            DialogBase ask = null;
            Assert.True(Engine.RunUntil(() => (ask = Object.FindObjectsOfType<DialogBase>().SingleOrDefault(d => d.Title == Data.SystemText.Get("Shop_0207"))) != null, 300));
            ask.ClickButton(1);

            var choice = Body(SelectSkinCardDialog.PREFAB_PATH);
            var items = Items(choice);
            Assert.Equal(new[] { "Goblin", "Fighter", "Knight" }, items.Select(i => i.Find("NameLabel").GetComponent<UILabel>().text));
            Assert.Equal(new[] { true, false, false }, items.Select(i => Marked(i, "HasSkinMark")));
            Assert.All(items, i => Assert.True(Marked(i, "SelectedMark")));
            Click(items[1]);
            Assert.False(Marked(items[1], "SelectedMark"));

            choice.ClickButton(0);
            Dialog("Starter").ClickButton(0);
            var sent = PackOpenSent(server);
            Assert.Contains("\"exclude_card_ids\":[100011020]", sent);
            Assert.Contains("\"pack_num\":10", sent);
        }
    }

    [Fact]
    public void TheRandomSkinChoiceShowsItsSkinsAndTwoChosenByClicksAreSaved()
    {
        using (var server = new GameServerStandIn())
        {
            Assert.True(BootToHome(server));
            // The deck page's first deck, its detail's skin list.
            Click(UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.NtCard]);
            Click(Get<UIButton>(MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.NtCard], "_deckButton"));
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.NtDeckPage) && UIManager.GetInstance().IsReadyViewScene, 120));
            Click(Get<UIGrid>(UIManager.GetInstance().GetUiBaseOfCurrentScene(), "_deckGrid").GetComponentsInChildren<UIButton>()[0]);
            var detail = Object.FindObjectsOfType<NtDeckDetailDialog>().Single(d => d.transform.parent.GetComponent<DialogBase>() != null);
            Engine.RunFrames(2);
            Click(Get<UIButton>(detail, "_skinChangeButton"));
            var list = Get<NtSkinSelectList>(detail, "SkinSelectList");
            Assert.True(Engine.RunUntil(() => list.gridPage2.transform.childCount > 0, 120));

            // A skin bought in the shop tab: the player then owns it and Arisa (leader_skin/ids).
            Click(list.btnTab2);
            Click(Shown(list).Single(x => x.TxtSkinName.text == "leader 1 B"));
            Click(list.BtnBuy.transform);
            Click(Get<UIButton>(Object.FindObjectsOfType<ClassSkinSelectBuyMeansDialog>().Single(d => d.transform.parent != null), "_crystalButton"));
            Object.FindObjectsOfType<DialogBase>().Single(d => d.ContentObj != null && d.ContentObj.GetComponent<PurchaseConfirm>() != null).ClickButton(0);
            Assert.True(Engine.RunUntil(() => list.ContainerChange.activeSelf, 300));
            Click(list.btnTab1);

            // The owned tab's second item is the random one: its choice lists the owned skins by name, none chosen.
            Click(Shown(list)[1]);
            var choice = Body(SelectRandomSkinDialog.PREFAB_PATH);
            var items = Items(choice);
            Assert.Equal(new[] { "Arisa", "leader 1 B" }, items.Select(i => i.Find("SkinNameLabel").GetComponent<UILabel>().text));
            Assert.All(items, i => Assert.False(Marked(i, "SelectedMark")));
            Click(items[1]);
            Click(items[0]);
            Assert.All(items, i => Assert.True(Marked(i, "SelectedMark")));
            choice.ClickButton(0);
            Engine.RunFrames(2);

            // Opened again, both are marked.
            Click(Shown(list)[1]);
            choice = Body(SelectRandomSkinDialog.PREFAB_PATH);
            Assert.All(Items(choice), i => Assert.True(Marked(i, "SelectedMark")));
            choice.ClickButton(0);

            Click(list.BtnSwitch.transform);
            Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == "deck/update_random_leader_skin"), 300));
            Assert.Contains("\"leader_skin_id_array\":[1,111]", server.Received.Single(r => r.Key == "deck/update_random_leader_skin").Value);
        }
    }

    static NtSkinSelectListItem[] Shown(NtSkinSelectList list)
    {
        return list.gridPage2.GetComponentsInChildren<NtSkinSelectListItem>().Where(x => x.gameObject.activeSelf).ToArray();
    }
}
