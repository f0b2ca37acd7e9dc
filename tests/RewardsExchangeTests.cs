using System.Linq;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.Bingo;
using Xunit;

/// <summary>From the program's start, by clicks: the pack opening's reward panel, the cheer event's exchange and bingo's two dialogs.</summary>
public class RewardsExchangeTests : TestWorld
{
    /// <summary>
    /// Reads the member called name from target through the helper MyPageBattleTests provides, so
    /// members are reached by the names the client declares.
    /// </summary>
    static T Get<T>(object target, string name) => MyPageBattleTests.Get<T>(target, name);

    static DialogBase Dialog(string title)
    {
        // SingleOrDefault gives null while no dialog with that title is open, which the RunUntil
        // loops below poll for, and throws if two such dialogs are open at once.
        return Object.FindObjectsOfType<DialogBase>().SingleOrDefault(d => d.Title == title);
    }

    static string[] Labels(Component root, string name)
    {
        // Texts keep the order GetComponentsInChildren returns, so reward rows compare in the
        // order of the reply's list; no matching label gives an empty array.
        return root.GetComponentsInChildren<UILabel>().Where(l => l.name == name).Select(l => l.text).ToArray();
    }

    // The home screen's banner whose click value is click, tapped; the view it opens, ready.
    static T TapHomeBanner<T>(string click) where T : UIBase
    {
        var menu = MyPageMenu.Instance;
        // A local function, so every poll looks the banner up again; a banner item is named by the
        // index of the list entry whose Click equals click, and with no such entry FindIndex gives
        // -1 and the wait below fails.
        NtMyPageBannerItem banner() => menu.BannerListWrap.ntBannerList.GetComponentsInChildren<NtMyPageBannerItem>()
            .SingleOrDefault(b => b.name == Data.Load.data._myPageBannerList.FindIndex(i => i.Click == click).ToString());
        Assert.True(Engine.RunUntil(() => menu.IsSetupComplete && banner() != null, 300));
        Click(banner());
        var ui = UIManager.GetInstance();
        // Both the current view being a T and the view being ready are awaited, so the cast below
        // follows the asserted type.
        Assert.True(Engine.RunUntil(() => ui.GetUiBaseOfCurrentScene() is T && ui.IsReadyViewScene, 300));
        return (T)ui.GetUiBaseOfCurrentScene();
    }

    // A pack bought from the shop with a reward and a card reward: after the opening the reward dialog
    // shows a row a reward with its name and count, and the card's row opens the card detail.
    [Fact]
    public void PackOpeningsRewardDialogShowsEachRewardWithItsCount()
    {
        using (var server = new GameServerStandIn())
        {
            // The empty reward_list becomes two entries, type 1 with id 10001 and count 3, and
            // type 5 with id 100011010 and count 1; the Name labels below show them as an item and
            // a card.
            server.Put("pack/open", ShippedReply("pack/open").Replace("\"reward_list\":[]",
                "\"reward_list\":[{\"reward_type\":1,\"reward_detail_id\":10001,\"reward_number\":3},{\"reward_type\":5,\"reward_detail_id\":100011010,\"reward_number\":1}]"));
            Assert.True(BootToHome(server));
            Click(UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Shop]);
            var gacha = (GachaUI)UIManager.GetInstance().GetUiBaseOfCurrentScene();
            var layout = gacha.GetComponentInChildren<GachaPackAreaLayout>();
            Assert.True(Engine.RunUntil(() => layout.PurchaseButtons.Count > 0, 300));
            Click(layout.PurchaseButtons[0]);
            Click(Get<UIButton>(GachaShopTests.Content<GachaSelectBuyNumPopup>().ContentObj.GetComponent<GachaSelectBuyNumPopup>(), "_decideButton"));
            // One frame passes before the purchase dialog's first button is pressed.
            Engine.RunFrames(1);
            GachaShopTests.Content<NtGlowPurchaseDialog>().ClickButton(0);
            var opening = Get<CardPackManager>(gacha, "_cardPackManager");
            // The opening is awaited until its pack lists 8 cards; the next button then ends it
            // and leads to the reward dialog.
            Assert.True(Engine.RunUntil(() => opening.IsOpening && opening.GetCardPackList().Count == 8, 300));
            Click(Get<UIButton>(opening, "_nextButton"));

            DialogBase dialog = null;
            // The lambda stores the dialog it finds, so it is kept once the wait succeeds.
            Assert.True(Engine.RunUntil(() => (dialog = Dialog("Dia_BuyCard_004_Title")) != null, 300));
            var rewards = dialog.GetComponentInChildren<RewardBase>();
            Assert.Equal(new[] { "UserGoods_Item_10001", "UserGoods_Card_100011010" }, Labels(rewards, "Name"));
            Assert.Equal(new[] { "3", "1" }, Labels(rewards, "Num"));

            // The card is the last reward in the list, so the parent of the last Name label is its
            // row; the click must open the shop's card detail showing that card's id.
            Click(rewards.transform.GetComponentsInChildren<UILabel>().Last(l => l.name == "Name").transform.parent);
            var detail = Get<CardDetailUI>(gacha, "_cardDetailDialog");
            Assert.True(detail.GetIsDetailOn());
            Assert.Equal(100011010, detail.CardBaseGameObject.GetComponent<CardListTemplate>().CardId);
        }
    }

    // The tournament's entry made with a ticket: its completion shows the entry rewards one after another.
    [Fact]
    public void TournamentEntryShowsItsRewardsOneAfterAnother()
    {
        using (var server = new GameServerStandIn())
        {
            string reward = "{\"reward_type\":1,\"reward_detail_id\":10001,\"reward_number\":1}";
            // freebie_status goes from 1 to 3, and the first entry reward is followed by a copy
            // whose id 10001 becomes 10002, so the entry yields two rewards.
            server.Put("arena_colosseum/top", ShippedReply("arena_colosseum/top").Replace("\"freebie_status\":1", "\"freebie_status\":3")
                .Replace("\"entry_reward_list\":[" + reward, "\"entry_reward_list\":[" + reward + "," + reward.Replace("10001", "10002")));
            Assert.True(BootToHome(server));
            Click(UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Arena]);
            var item = (MyPageItemArena)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Arena];
            Assert.True(Engine.RunUntil(() => item.IsArenaDataLoaded, 120));
            // One more frame after the arena data has loaded, before the panel is clicked.
            Engine.RunFrames(1);
            var panel = Get<CompetitionCardPanel>(item, "_competitionCardPanel");
            Click(panel);
            Engine.RunFrames(1);
            Click(Get<CompetitionEntry>(panel, "_competitionEntry").ButtonEntry);
            Engine.RunFrames(2);
            // Of the CompetitionEntryDialog objects, the one under a DialogBase is the open
            // dialog; Single throws unless exactly one is.
            Click(Get<UIButton>(Object.FindObjectsOfType<CompetitionEntryDialog>().Single(d => d.GetComponentInParent<DialogBase>() != null), "_ticketButton"));

            DialogBase done = null;
            Assert.True(Engine.RunUntil(() => (done = Dialog("Competition_0018")) != null, 120));
            var rewards = done.GetComponentInChildren<RewardBase>();
            // At first only the first reward's row is shown; the second appears later, so the
            // count of names is awaited before both counts of 1 are read.
            Assert.Equal(new[] { "UserGoods_Item_10001" }, Labels(rewards, "Name"));
            Assert.True(Engine.RunUntil(() => Labels(rewards, "Name").Length == 2, 30));
            Assert.Equal(new[] { "1", "1" }, Labels(rewards, "Num"));
        }
    }

    // The cheer event's panel of a player in the left camp; its left exchange opened by its button.
    static (NtActivityPanel, TradeScrollItem[]) OpenLeftExchange(GameServerStandIn server)
    {
        // my_camp goes from 0 to 1, the camp these tests exchange in through the left button, and
        // the reply is put before boot.
        server.Put("activity_cheer/info", ShippedReply("activity_cheer/info").Replace("\"my_camp\":0", "\"my_camp\":1"));
        Assert.True(BootToHome(server));
        var panel = TapHomeBanner<NtActivityPanel>("activity_cheer");
        // The left exchange button opens the NtActivityExchange; its TradeScrollItem rows come
        // back in hierarchy order together with the panel, whose reward count the tests read.
        Click(panel.BtnExchangeLeft.transform);
        var exchange = Object.FindObjectOfType<NtActivityExchange>();
        return (panel, exchange.GetComponentsInChildren<TradeScrollItem>());
    }

    [Fact]
    public void CheerExchangeListsTheCampsProductsAndABuyShowsTheNewCounts()
    {
        using (var server = new GameServerStandIn())
        {
            var (panel, rows) = OpenLeftExchange(server);
            Assert.Equal(new[] { "Left ticket", "Left pack" }, rows.Select(r => Get<UILabel>(r, "_labelName").text));
            Assert.Equal(Color.red, Get<UILabel>(rows[1], "_labelPrice").color);

            Click(Get<UIButton>(rows[0], "m_BtnBuy"));
            Assert.True(Engine.RunUntil(() => panel.TxtRewardNum.text == "[21c3f0]7[-]", 300));
            Assert.Contains("\"product_id\":1", server.Received.Single(r => r.Key == "exchange/buy").Value);
            Assert.Equal("1/3", Get<UILabel>(rows[0], "_labelOwnAmount").text);
        }
    }

    [Fact]
    public void CheerExchangeBuyRefusedForOverloadShowsItsDialogAndKeepsTheCounts()
    {
        using (var server = new GameServerStandIn())
        {
            // Every buy is answered with only a data_headers result code of 98502 and no data.
            server.Put("exchange/buy", "{\"data_headers\":{\"result_code\":98502}}");
            var (panel, rows) = OpenLeftExchange(server);
            // The owned text is read before the buy so it can be compared after the refusal.
            string owned = Get<UILabel>(rows[0], "_labelOwnAmount").text;

            Click(Get<UIButton>(rows[0], "m_BtnBuy"));
            Assert.True(Engine.RunUntil(() => Dialog("Nt_Activity_016") != null, 300));
            Assert.Equal(owned, Get<UILabel>(rows[0], "_labelOwnAmount").text);
            // The panel's count stays at 12, where the successful buy in the test above shows 7.
            Assert.Equal("[21c3f0]12[-]", panel.TxtRewardNum.text);
        }
    }

    // The bingo page's mission button opens its dialog; its rewards button lists the sheet's line rewards.
    [Fact]
    public void BingoPagesButtonsOpenTheMissionsAndTheLineRewardsList()
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("bingo/info", ShippedReply("bingo/info").Replace("\"IsCleared\":false}]",
                "\"IsCleared\":false},{\"LineNum\":2,\"Reward\":{\"RewardType\":1,\"RewardNum\":5},\"IsCleared\":true}]"));
            Assert.True(BootToHome(server));
            var page = TapHomeBanner<BingoPage>("bingo");

            Click(Get<UIButton>(page, "_questMissionButton"));
            // The mission dialog counts as open when its BingoMissionDialog sits under a
            // DialogBase.
            Assert.NotNull(Object.FindObjectOfType<BingoMissionDialog>().GetComponentInParent<DialogBase>());

            Click(Get<UIButton>(page, "_rewardsButton"));
            var rows = Object.FindObjectOfType<BingoRewardsDialog>().GetComponentsInChildren<AchievementWindowBase>();
            // The shipped row shows 2 and the added row 5; each clear mark follows its entry's
            // IsCleared.
            Assert.Equal(new[] { "2", "5" }, rows.Select(r => Get<UILabel>(r, "_rewardNumLabel").text));
            Assert.Equal(new[] { false, true }, rows.Select(r => Get<GameObject>(r, "_clearMark").activeSelf));
        }
    }
}
