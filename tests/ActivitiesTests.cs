using System.Collections.Generic;
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The event screens and the layout helpers, driven through the frame loop against the server stand-in.</summary>
public class ActivitiesTests : ActivitiesWorld
{
    [Fact]
    public void ActivityMatchFillsItsBannersWithACountdown()
    {
        server.Put("activity_match/info", Reply("{\"banner_list\":[{\"Id\":1,\"ImageName\":\"b1\",\"Click\":\"none\",\"Message\":\"ends in :time:\",\"MessageStatus\":\"3600\"}]}"));
        var screen = new GameObject("NtActivityMatch").AddComponent<NtActivityMatch>();
        var banners = new GameObject("NtBannerList").AddComponent<NtBannerList>();
        banners.transform.Find("_itemPrefab").gameObject.AddComponent<NtActivityMatchData>();
        screen.NtActivityMatchBannerList.ntBannerList = banners;

        screen.onFirstStart();
        Engine.RunUntil(() => ui.IsReadyViewScene, 60);

        var data = banners.transform.Find("_grid/0").GetComponent<NtActivityMatchData>();
        Assert.True(ui.IsReadyViewScene);
        Assert.StartsWith("ends in 0:59:", data.desText.text);
    }

    [Fact]
    public void ActivityPanelDragOntoTheLeftCampChoosesIt()
    {
        server.Put("activity_cheer/info", Reply("{\"my_camp\":0,\"my_currency_count\":12,\"info_url\":\"\",\"camp_1_all_currency\":100,\"camp_2_all_currency\":80," +
            "\"camp_1_info\":{\"camp_name\":\"L\",\"product_list\":[]},\"camp_2_info\":{\"camp_name\":\"R\",\"product_list\":[]}}"));
        server.Put("activity_cheer/select_camp", Reply("{}"));
        var screen = new GameObject("NtActivityPanel").AddComponent<NtActivityPanel>();
        screen.BtnChooseLeft.transform.position = new Vector3(-1f, 0f, 0f);
        screen.BtnChooseRight.transform.position = new Vector3(1f, 0f, 0f);
        screen.onFirstStart();
        Engine.RunUntil(() => ui.IsReadyViewScene, 60);
        Assert.True(screen.ObjChoosePanel.activeSelf);

        GameObject button = screen.BtnChooseConfirm;
        button.SendMessage("OnPress", true);
        button.SendMessage("OnDrag", new Vector2(-0.95f, 0f));
        button.SendMessage("OnDragEnd");
        Object.FindObjectOfType<DialogBase>().OnClickButton(0);
        Engine.RunUntil(() => screen.ObjExchangePanel.activeSelf, 60);

        Assert.Contains("\"camp\":1", server.Received.Last(r => r.Key == "activity_cheer/select_camp").Value);
        Assert.Equal("[21c3f0]12[-]", screen.TxtRewardNum.text);
        Assert.Equal(Vector3.zero, button.transform.position);
    }

    [Fact]
    public void ActivityPanelDropAwayFromBothCampsChoosesNothing()
    {
        server.Put("activity_cheer/info", Reply("{\"my_camp\":0,\"info_url\":\"\",\"camp_1_info\":{\"product_list\":[]},\"camp_2_info\":{\"product_list\":[]}}"));
        var screen = new GameObject("NtActivityPanel").AddComponent<NtActivityPanel>();
        screen.BtnChooseLeft.transform.position = new Vector3(-1f, 0f, 0f);
        screen.BtnChooseRight.transform.position = new Vector3(1f, 0f, 0f);
        screen.onFirstStart();
        Engine.RunUntil(() => ui.IsReadyViewScene, 60);

        screen.BtnChooseConfirm.SendMessage("OnDrag", new Vector2(-0.5f, 0f));
        screen.BtnChooseConfirm.SendMessage("OnDragEnd");

        Assert.Null(Object.FindObjectOfType<DialogBase>());
        Assert.Equal(Vector3.zero, screen.BtnChooseConfirm.transform.position);
    }

    [Fact]
    public void BackFlowOpensOnTheReachedDayWithItsMissionsAndRewards()
    {
        server.Put("back_flow/info", Reply("{\"bgTextureName\":\"bg\",\"charactId\":\"1\",\"accumulativeDays\":2,\"dayInfoList\":[" +
            "{\"id\":1,\"isFinish\":true,\"rewardDes\":\"d1\",\"missionList\":[{\"name\":\"m1\",\"finishProcess\":1,\"needProcess\":1}],\"rewardList\":[{\"rewardType\":2,\"RewardUserGoodsId\":5,\"rewardNumber\":1}]}," +
            "{\"id\":2,\"isFinish\":false,\"rewardDes\":\"d2\",\"missionList\":[{\"name\":\"win\\\\nonce\",\"finishProcess\":3,\"needProcess\":3},{\"name\":\"play\",\"finishProcess\":1,\"needProcess\":5}]," +
            "\"rewardList\":[{\"rewardType\":2,\"RewardUserGoodsId\":5,\"rewardNumber\":0}]}]}"));
        var screen = new GameObject("NtBackFlowActivity").AddComponent<NtBackFlowActivity>();
        screen.DayBtnContent.AddComponent<UIWrapContent>();
        screen.DayBtnContent.AddComponent<UICenterOnChild>();
        screen.DayPrefab.AddComponent<NtBackFlowDayItem>();
        screen.MissionPrefab.AddComponent<NtBackFlowMissionItem>();
        screen.MissionContent.AddComponent<UIAutoGrid>();
        screen.RewardContent.AddComponent<UIGrid>();
        screen.RewardType2Item.AddComponent<NtBackFlowRewardItem>();
        screen.onFirstStart();
        Engine.RunUntil(() => ui.IsReadyViewScene, 60);

        var days = screen.DayBtnContent.GetComponentsInChildren<NtBackFlowDayItem>();
        Assert.True(days[1].SelectFlag.activeSelf);
        Assert.False(days[0].SelectFlag.activeSelf);
        Assert.Equal("d2", screen.RewardDes.text);
        var missions = screen.MissionContent.GetComponentsInChildren<NtBackFlowMissionItem>();
        Assert.Equal(new[] { "[58ff1d](3/3)[-]", "(1/5)" }, missions.Select(m => m.Process.text));
        Assert.Equal("win\nonce", missions[0].Des.text);
        Assert.True(screen.RewardType2.activeSelf);
        Assert.False(screen.RewardType2Item.GetComponent<NtBackFlowRewardItem>().Num.gameObject.activeSelf);
    }

    [Fact]
    public void FriendRecruitLoadsEachIconOnceAcrossBatchAndQueue()
    {
        var players = Enumerable.Range(0, 8).Select(i => new NtFriendRecruitActivityInfo.FRPlayerInfo { EmblemId = i % 7, Rank = 3 }).ToList();
        var load = new NtFriendRecruitPlayerLoad();
        bool batchDone = false;
        var runner = new GameObject("Runner").AddComponent<UIBase>();
        bool done = false;
        runner.StartCoroutine(Run());
        System.Collections.IEnumerator Run()
        {
            yield return load.LoadAssetGroup(runner, players, () => batchDone = true);
            done = true;
        }
        Engine.RunUntil(() => done, 60);

        Assert.True(batchDone);
        Assert.Equal(8, load.LoadedList.Count);
        Assert.Equal(load.LoadedList.Count, load.LoadedList.Distinct().Count());
    }

    [Fact]
    public void FriendRecruitRewardShowsSleeveShapeAndHidesASingleCount()
    {
        var item = new GameObject("Reward").AddComponent<NtFriendRecruitRewardItem>();
        var handler = new GameObject("Handler").AddComponent<ResourceHandler>();
        var icon = item.GetComponentInChildren<UITexture>();

        item.SetData(new NtFriendRecruitActivityInfo.FRRewardInfo { RewardType = (int)UserGoods.Type.Sleeve, RewardUserGoodsId = 9, RewardNumber = 1 }, handler);
        Engine.RunFrames(2);

        Assert.Equal(65, icon.width);
        Assert.Equal(86, icon.height);
        Assert.False(item.GetComponentInChildren<UILabel>(true).gameObject.activeSelf);
    }

    [Fact]
    public void ShareEventRewardIsBuiltFromTheGivenEntry()
    {
        var entry = new NtShareEventReward { RewardUserGoodsId = 44, reward_type = 2, reward_number = 5 };
        var target = new NtShareEventReward();

        target.setDisplayReward(entry);

        Assert.Equal(5, target.displayReward.num);
        Assert.Equal(44, target.displayReward.UserGoodsData.Id);
        Assert.Null(entry.displayReward);
    }

    [Fact]
    public void UIAutoGridPlacesEachChildAfterThePreviousOnesBounds()
    {
        var grid = new GameObject("Grid").AddComponent<UIAutoGrid>();
        foreach (int width in new[] { 100, 40, 60 })
        {
            var child = new GameObject("c" + width);
            child.transform.SetParent(grid.transform, false);
            var w = child.AddComponent<UIWidget>();
            w.width = width;
            w.height = 20;
            w.pivot = UIWidget.Pivot.TopLeft;
        }

        Engine.RunFrames(1);

        Assert.Equal(new[] { 0f, 100f, 140f }, grid.GetChildList().Select(t => t.localPosition.x));
    }

    [Fact]
    public void UIArcOnChildPullsChildrenOntoTheArc()
    {
        var scroll = new GameObject("Scroll").AddComponent<UIScrollView>();
        var arc = new GameObject("Arc").AddComponent<UIArcOnChild>();
        arc.transform.SetParent(scroll.transform, false);
        arc.Radius = 100f;
        var mid = new GameObject("mid");
        mid.transform.SetParent(arc.transform, false);
        var far = new GameObject("far");
        far.transform.SetParent(arc.transform, false);
        far.transform.position = new Vector3(0f, 60f, 0f);
        var outside = new GameObject("outside");
        outside.transform.SetParent(arc.transform, false);
        outside.transform.position = new Vector3(5f, 150f, 0f);

        Engine.RunFrames(2);

        Assert.Equal(0f, mid.transform.position.x, 3);
        Assert.Equal(-20f, far.transform.position.x, 3);
        Assert.Equal(5f, outside.transform.position.x, 3);
    }
}
