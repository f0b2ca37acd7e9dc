/*
 * Each test loads a reply for one API path into the GameServerStandIn, sends a task through
 * NetworkManager.Connect with the callbacks a screen gives, and then checks what the server
 * received and where the task stored the reply. Most tests rest on Send, which runs the engine
 * until one of the three callbacks fires, and on LastBody, which reads the newest request body
 * sent to a path. Tests that check dialogs first build the game managers and then search the scene
 * for DialogBase objects.
 */
using System;
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The API tasks, each sent through NetworkManager.Connect as its screen sends it, against the server stand-in.</summary>
public class TasksTests : TestWorld
{
    readonly GameServerStandIn server = new GameServerStandIn();
    readonly NetworkManager network;

    public TasksTests()
    {
        // Points the application server URL at this test's server before the NetworkManager
        // component is created.
        CustomPreference.SetApplicationServerURL(server.Url);
        network = new GameObject("NetworkManager").AddComponent<NetworkManager>();
    }

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    static string Reply(string data, int code = 1)
    {
        // Wraps a data payload in the reply envelope; the default code 1 is the one the tests
        // treat as success, so Reply("{}") gives {"data_headers":{"result_code":1},"data":{}}.
        return "{\"data_headers\":{\"result_code\":" + code + "},\"data\":" + data + "}";
    }

    /// <summary>Sends the task with the callbacks a screen gives; returns 1 on success, else the error code the caller got.</summary>
    int Send(NetworkTask task)
    {
        // 0 means no callback has fired yet: success sets 1, the failure callback sets -1, and the
        // error callback stores the server's code, so a result of 0 means nothing arrived within
        // 60 frames.
        int got = 0;
        network.StartCoroutine(network.Connect(task, r => got = 1, r => got = -1, code => got = code));
        Engine.RunUntil(() => got != 0, 60);
        return got;
    }

    string LastBody(string path)
    {
        // Received holds path and body pairs in the order they were sent; Last throws if nothing
        // was sent to the path, which fails the test.
        return server.Received.Last(r => r.Key == path).Value;
    }

    [Fact]
    public void ExchangeInfoFillsTheExchangeShop()
    {
        // The series map is keyed by an arbitrary name, while the product map is keyed by the
        // exchange_id as a string ("3"), and the products are looked up under 3 below.
        server.Put("exchange/info", Reply("{\"exchange_list\":{\"a\":{\"exchange_id\":3,\"sort_id\":1,\"currency_type\":7,\"currency_id\":900,\"start_time\":\"s\",\"end_time\":\"e\",\"button_type\":2}}," +
            "\"exchange_product_list\":{\"3\":[{\"product_id\":5,\"exchange_id\":3,\"product_name\":\"P\",\"product_count\":1,\"item_image\":\"i\",\"item_icon\":\"c\",\"product_classifier\":\"x\",\"price\":10,\"purchase_limit\":2," +
            "\"is_month_card\":1,\"discount_price\":\"\",\"discount_start_time\":\"\",\"discount_end_time\":\"\",\"stamp_job_id\":-2,\"total_limit\":0,\"product_server_total_count\":0,\"limit_type\":0,\"user_trigger_limit\":0," +
            "\"rewards\":[{\"reward_detail_id\":77,\"reward_number\":2,\"reward_type\":8}]}]},\"user_product_count\":{\"5\":1},\"user_currency_count\":{\"900\":40}}"));

        Assert.Equal(1, Send(new ExchangeInfoTask()));

        LoadDetail load = Data.Load.data;
        Assert.Equal(2, load._exchangeSeries.Single().button_type);
        // target_card_set is absent from the reply and reads as 0, and dialog_info is absent and
        // reads as "".
        Assert.Equal(0, load._exchangeSeries.Single().target_card_set);
        var product = load._exchangeProducts[3].Single();
        // The numeric 1 in is_month_card is read as true.
        Assert.True(product.is_month_card && product.IsCurrencyProduct());
        // An empty discount_price string is read as 0.
        Assert.Equal(0, product.discount_price);
        Assert.Equal("", product.dialog_info);
        Assert.Equal(77, product.rewards.Single().reward_detail_id);
        // user_product_count maps product id 5 to 1 bought, and user_currency_count maps currency
        // 900 to 40 held.
        Assert.Equal(1, load._exchangeOwnReward[5]);
        Assert.Equal(40, load._exchangeCurrency[900]);
    }

    [Fact]
    public void ExchangeBuyAfterInfoUpdatesGoodsTicketsAndCrystals()
    {
        // Empty JSON arrays stand where the other maps are expected and are accepted; the info
        // call has to come first so that currency 900 already holds 40 before the buy overwrites
        // it.
        server.Put("exchange/info", Reply("{\"exchange_list\":[],\"exchange_product_list\":[],\"user_product_count\":[],\"user_currency_count\":{\"900\":40}}"));
        server.Put("exchange/buy", Reply("{\"total_receive_count_list\":[{\"reward_type\":8,\"reward_detail_id\":900,\"reward_count\":3,\"item_type\":1,\"is_usable\":true}]," +
            "\"reward_list\":[{\"reward_type\":8,\"reward_id\":900,\"reward_num\":12}],\"after_product_count\":4,\"after_currency_count\":12,\"user_trigger_limit\":1,\"user_crystal_count\":250}"));
        Send(new ExchangeInfoTask());
        var buy = new ExchangeBuyTask();
        // Product 5 and count 2 become the request body checked below.
        buy.SetParameter(5, 2);

        Assert.Equal(1, Send(buy));

        LoadDetail load = Data.Load.data;
        Assert.Equal("{\"product_id\":5,\"buy_count\":2}", LastBody("exchange/buy"));
        // reward_count in total_receive_count_list is read into reward_number.
        Assert.Equal(3, load._exchangeRewards.Single().reward_number);
        Assert.True(load._exchangeRewards.Single().is_usable);
        // The reward_list entry of type 8 with id 900 and 12 puts 12 lottery tickets 900 into the
        // owned goods, while after_currency_count sets the shop's currency count to the same 12.
        Assert.Equal(12, PlayerStaticData.GetHaveUserGoods(UserGoods.Type.LotteryTicket, 900));
        Assert.Equal(12, load._exchangeCurrency[900]);
        Assert.Equal(4, load._exchangeProductAmountAfterBuy);
        Assert.Equal(250, PlayerStaticData.UserCrystalCount);
    }

    [Fact]
    public void FailingResultShowsTheSharedErrorAndLeavesLoadDataUnread()
    {
        BuildGameManagers();
        // The list is replaced with a known instance so that the Same check can tell whether the
        // reply was read into it.
        var before = Data.Load.data._exchangeSeries = new System.Collections.Generic.List<ExchangeInfoTask.ExchangeSeries>();
        // The reply has no data field and carries code 12.
        server.Put("exchange/info", "{\"data_headers\":{\"result_code\":12}}");

        Assert.Equal(12, Send(new ExchangeInfoTask()));

        Assert.Same(before, Data.Load.data._exchangeSeries);
        // The shared popup shows code 12 as the text key Error_0012, padded to four digits.
        Assert.Equal("Error_0012", UnityEngine.Object.FindObjectOfType<DialogBase>().Text);
    }

    [Fact]
    public void LostConnectionGoesToTheCallerThatAsksForNoRetry()
    {
        BuildGameManagers();
        // With the server gone the request cannot connect; the false passed to Connect asks for no
        // retry.
        server.Dispose();
        int got = 0;
        network.StartCoroutine(network.Connect(new ExchangeInfoTask(), r => got = 1, r => got = -1, code => got = code, false));
        Engine.RunUntil(() => got != 0, 60);

        // A lost connection reaches the failure callback (-1), not the error-code callback, and no
        // dialog opens.
        Assert.Equal(-1, got);
        Assert.Null(UnityEngine.Object.FindObjectOfType<DialogBase>());
    }

    [Fact]
    public void TaskSkippingAllCodesGetsNoSharedError()
    {
        BuildGameManagers();
        server.Put("month_card/receive", "{\"data_headers\":{\"result_code\":98101}}");
        var task = new NtShopNetwork.MonthCardRecieveTask();
        // With every result-code popup skipped, code 98101 still reaches the caller but no dialog
        // opens.
        task.SkipAllCuteResultCodeCheckErrorPopup();

        Assert.Equal(98101, Send(task));

        Assert.Null(UnityEngine.Object.FindObjectOfType<DialogBase>());
    }

    [Fact]
    public void ExchangeBuyOverloadShowsItsOwnDialogOnTop()
    {
        BuildGameManagers();
        server.Put("exchange/buy", "{\"data_headers\":{\"result_code\":98502}}");

        Assert.Equal(98502, Send(new ExchangeBuyTask()));

        // Single with a predicate lets other dialogs exist; the buy task's own overload dialog is
        // the one carrying Nt_Activity_017.
        var dialog = UnityEngine.Object.FindObjectsOfType<DialogBase>().Single(d => d.Text == "Nt_Activity_017");
        Assert.Equal("Nt_Activity_016", dialog.Title);
        Assert.Equal(6666, dialog.PanelDepth);
    }

    [Fact]
    public void OfflineSignupExemptCodeReachesTheCallerWithTheServerMessage()
    {
        BuildGameManagers();
        // Code 98402 comes with a data payload, and its err_msg is kept for the caller instead of
        // opening a popup.
        server.Put("offline_signup/signup", Reply("{\"err_msg\":\"full\"}", 98402));
        var task = new OfflineSignupTask();
        // The second argument is sent as mobile_number, which is checked against the body below.
        task.SetParameter(4, "555", "12", "N", "A");

        Assert.Equal(98402, Send(task));

        Assert.Equal("full", Data.ArenaData.OfflineRaceData.SignUpTaskBackMsg);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<DialogBase>());
        Assert.Contains("\"mobile_number\":\"555\"", LastBody("offline_signup/signup"));
    }

    [Fact]
    public void ExchangeCardSetInfoGroupsCardsByTheirOwnClassOnly()
    {
        // Three cards with classes 0, 2 and 99; is_exchanged is read from either a boolean or a
        // number.
        server.Put("exchange/card_set_info", Reply("{\"user_currency\":30,\"tokuten_card_list\":[{\"class\":0,\"card_id\":1,\"exchange_point\":5,\"is_exchanged\":false}," +
            "{\"class\":2,\"card_id\":2,\"exchange_point\":9,\"is_exchanged\":1},{\"class\":99,\"card_id\":3,\"exchange_point\":1,\"is_exchanged\":0}]}"));
        var task = new ExchangeCardSetInfoTask();
        task.SetParameter(10012);

        Assert.Equal(1, Send(task));

        Assert.Equal("{\"card_set_id\":10012}", LastBody("exchange/card_set_info"));
        Assert.Equal(30, task.UserCount);
        // The dictionary holds one list for every clan type below MAX, even when that list is
        // empty.
        Assert.Equal((int)CardBasePrm.ClanType.MAX, task.ExchangCardDict.Count);
        Assert.Equal(1, task.ExchangCardDict[CardBasePrm.ClanType.ALL].Single().CardId);
        Assert.True(task.ExchangCardDict[CardBasePrm.ClanType.ROYAL].Single().IsExchanged);
        // Only 2 of the 3 cards are kept, so the card with class 99 has no group and is dropped.
        Assert.Equal(2, task.ExchangCardDict.Values.Sum(l => l.Count));
    }

    [Fact]
    public void ExchangeCardExchangeUpdatesOwnedGoods()
    {
        server.Put("exchange/card_change", Reply("{\"reward_list\":[{\"reward_type\":1,\"reward_id\":44,\"reward_num\":3}]}"));
        var task = new ExchangeCardExchangeTask();
        task.SetParameter(10012, 7);

        Assert.Equal(1, Send(task));

        Assert.Equal("{\"card_set_id\":10012,\"card_id\":7}", LastBody("exchange/card_change"));
        // A reward of type 1 is counted as item goods, here 3 of item 44.
        Assert.Equal(3, PlayerStaticData.GetHaveUserGoods(UserGoods.Type.Item, 44));
    }

    [Fact]
    public void ContestQuizzesInfoRebuildsTheManagerSortedByStart()
    {
        // The current items arrive with vote 2 before vote 1; the first has a vote_list and the
        // second does not, and next_items carry only a few fields.
        server.Put("contest_quizzes/info", Reply("{\"logo_image\":\"logo\",\"skin_image\":\"skin\",\"bg_image1\":\"bg1\",\"bg_image2\":\"bg2\",\"vote_item_type\":1,\"vote_item_id\":8," +
            "\"current_items\":[{\"vote_id\":2,\"vote_player_id\":0,\"vote_type\":1,\"title\":\"B\",\"desc\":\"a\\\\nb\",\"start_time\":\"2024-05-02 08:00:00\",\"end_time\":\"2024-05-03 08:00:00\",\"logo_icon\":\"l\",\"min_vote_num\":1,\"max_vote_num\":5," +
            "\"vote_list\":[{\"id\":1,\"player_id\":11,\"player_name\":\"R\",\"player_desc\":\"d\",\"rate\":\"12.5\",\"player_icon_type\":1,\"player_reward_type\":3,\"player_icon_pic\":\"6001\"}," +
            "{\"id\":2,\"player_id\":12,\"player_name\":\"P\",\"player_desc\":\"d\",\"rate\":\"87.5\",\"player_icon_type\":0,\"player_icon_pic\":\"pic\"}]}," +
            "{\"vote_id\":1,\"vote_player_id\":0,\"vote_type\":0,\"title\":\"A\",\"desc\":\"\",\"start_time\":\"2024-05-01 08:00:00\",\"end_time\":\"2024-05-03 08:00:00\",\"logo_icon\":\"l\",\"min_vote_num\":1,\"max_vote_num\":5}]," +
            "\"next_items\":[{\"vote_id\":3,\"title\":\"C\",\"start_time\":\"2024-06-01 08:00:00\",\"logo_icon\":\"n\"}]}"));

        Assert.Equal(1, Send(new ContestQuizzesInfoTask()));

        var manager = ContestQuizzesManager.GetInstance();
        Assert.Equal(new[] { "bg1", "bg2" }, manager.TabTypeBgNames);
        Assert.Equal(8, manager.currencyId);
        // The current items are reordered by start time, so vote 1, which starts a day earlier,
        // comes first.
        Assert.Equal(new[] { 1, 2 }, manager.contestQuizzesCurrentItemList.Select(i => i.voteId));
        var item = manager.contestQuizzesCurrentItemList[1];
        // The escaped backslash-n in the JSON reaches the parser as two characters, and the task
        // turns them into a real newline.
        Assert.Equal("a\nb", item.desc);
        // The 08:00 start string becomes midnight UTC, so it is read as local time eight hours
        // ahead of UTC.
        Assert.Equal(new DateTime(2024, 5, 2, 0, 0, 0, DateTimeKind.Utc), item.startTime);
        // An item without a vote_list gets an empty player list rather than null.
        Assert.Empty(manager.contestQuizzesCurrentItemList[0].playerList);
        var reward = item.playerList[0];
        // Player icon type 1 moves the "6001" pic into shopInfo as goods id 6001 and clears
        // playerIconPic, while type 0 keeps its pic.
        Assert.Equal("", reward.playerIconPic);
        Assert.Equal(6001, reward.shopInfo.UserGoodsId);
        // The player's rewardInfo is the same object that is collected into the item's
        // rewardInfoList.
        Assert.Same(reward.rewardInfo, item.rewardInfoList.Single());
        Assert.Equal("pic", item.playerList[1].playerIconPic);
        // The rate string "87.5" is parsed to a float.
        Assert.Equal(87.5f, item.playerList[1].rate);
        Assert.Equal(3, manager.contestQuizzesNextItemList.Single().voteId);
    }

    [Fact]
    public void CustomizeMainInfoReadsOptionsStoriesAndBackgrounds()
    {
        server.Put("customize_main/info", Reply("{\"options\":[{\"bg_id\":1,\"bgm_id\":2}],\"story_info\":[{\"section_id\":1,\"chara_id\":2,\"chapter_id\":3,\"is_finish\":2}]," +
            "\"customize_bgs\":[5,6],\"is_random\":1}"));
        var task = new CustomizeMainInfoTask();

        Assert.Equal(1, Send(task));

        Assert.Equal(2, task.options.Single().bgm_id);
        // An is_finish of 2 reads as false, while is_random 1 reads as true.
        Assert.False(task.storyInfos.Single().is_finish);
        Assert.Equal(new[] { 5, 6 }, task.ntBgIds);
        Assert.True(task.isRandom);
    }

    [Fact]
    public void UpdateTasksSendTheirParameters()
    {
        server.Put("contest_quizzes/vote", Reply("{}"));
        server.Put("customize_main/update", Reply("{}"));
        server.Put("data_translate/set", Reply("{}"));
        var vote = new ContestQuizzesVoteTask();
        vote.SetParameter(2, 11, 3);
        var update = new CustomizeMainUpdateTask();
        update.SetParameter(new[] { new CustomizeMainInfoTask.CustomizeMainOption { bg_id = 1, bgm_id = 2 } }, true);
        var translate = new SetDataTranslateTask();
        translate.SetParameter("a@b.c");

        Assert.Equal(1, Send(vote));
        Assert.Equal(1, Send(update));
        Assert.Equal(1, Send(translate));

        Assert.Equal("{\"vote_id\":2,\"player_id\":11,\"vote_num\":3}", LastBody("contest_quizzes/vote"));
        // The options array is sent as a JSON string nested inside the body, not as an array.
        Assert.Equal("{\"options\":\"[{\\\"bg_id\\\":1,\\\"bgm_id\\\":2}]\",\"is_random\":true}", LastBody("customize_main/update"));
        Assert.Equal("{\"email_address\":\"a@b.c\"}", LastBody("data_translate/set"));
    }

    [Fact]
    public void FriendChatSkinKeepsTheSkinTheServerNames()
    {
        server.Put("friend/chat_skin", Reply("{\"chat_skin_id\":8}"));
        var task = new FriendChatSkinTask();
        task.SetParameter(8);

        Assert.Equal(1, Send(task));

        Assert.Equal("{\"skin_id\":8}", LastBody("friend/chat_skin"));
        // The stored skin id comes from the reply's chat_skin_id.
        Assert.Equal(8, Data.Load.data._playerChatSkinID);
    }

    [Fact]
    public void TranslateSettingsThenBindingAsTheTransferButtonFetchesThem()
    {
        // TranslateInfo is cleared so that GetTranslateInfo has to fetch the settings again.
        NtDataTranslateManager.GetInstance().TranslateInfo = null; // another test may have left settings held
        server.Put("client/trunk/DataTranslateConfig", "{\"buttonTitle\":\"Transfer\"}");
        server.Put("data_translate/info", Reply("{\"email_address\":\"a@b.c\"}"));
        int got = 0;
        NtDataTranslateManager.GetInstance().TranslateInfo = null;

        // GetTranslateInfo runs its callback only after the config request, which is why the
        // task's request comes second in the order checked below.
        NtDataTranslateManager.GetInstance().GetTranslateInfo(() => got = Send(new GetDataTranslateTask()));
        Engine.RunUntil(() => got != 0, 60);

        var manager = NtDataTranslateManager.GetInstance();
        Assert.Equal(1, got);
        Assert.Equal("Transfer", manager.TranslateInfo.buttonTitle);
        Assert.Equal("a@b.c", manager.curBindEmail);
        Assert.True(manager.isTranslate);
        // Exactly two requests are made: the config, which is not wrapped in the reply envelope,
        // and then the info.
        Assert.Equal(new[] { "client/trunk/DataTranslateConfig", "data_translate/info" }, server.Received.Select(r => r.Key));
    }

    [Fact]
    public void ApiTypeNumbersFollowTheListAndPathsTheTable()
    {
        Assert.Equal(0, (int)ApiType.Type.SignUp);
        Assert.Equal(1, (int)ApiType.Type.Load);
        // SignUp is numbered 0 but has no path in ApiList.
        Assert.False(ApiType.ApiList.ContainsKey(ApiType.Type.SignUp));
        Assert.Equal((int)ApiType.Type.NtDeckIntroduction + 1, (int)ApiType.Type.ExchangeInfo);
        Assert.Equal("exchange/card_change", ApiType.ApiList[ApiType.Type.ExchangeCardExchange]);
        Assert.Equal("zenvalor_log/update", ApiType.ApiList[ApiType.Type.NtLogUpdatRes]);
        // The queue path is a format string that takes the token and then the seg_id.
        Assert.Equal("queue?token=t&seg_id=2", string.Format(ApiType.ApiList[ApiType.Type.LoginQueueWaiting], "t", 2));
    }
}
