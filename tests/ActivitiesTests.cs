/*
 * Drives the event screens through the frame loop against the test server. Each screen opens from
 * its home banner through TapHomeBanner, and the test then clicks or drags as a player would. It
 * checks the requests in server.Received, the screen's labels and its layout. The last tests build
 * components directly on bare game objects to check friend recruit icon loading, reward icon
 * layout, share reward building and the arc layout of a scroll view's children.
 */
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
    public void ActivityMatchFromItsHomeBannerCountsDownAndSignsUpForTheOfflineRace()
    {
        TapHomeBanner("activity_match");
        Assert.True(Engine.RunUntil(() => ui.IsCurrentScene(UIManager.ViewScene.NtActivityMatch) && ui.IsReadyViewScene, 60));
        var screen = (NtActivityMatch)ui.GetUiBaseOfCurrentScene();
        var banner = screen.GetComponentsInChildren<NtActivityMatchData>().Single(b => b.name == "0");
        // The countdown shows under an hour left. Only the text up to the minutes is compared, so
        // the seconds may differ.
        Assert.StartsWith("Sign-up ends in 0:59:", banner.desText.text);

        // The sign-up banner asks for the race's sign-up, then shows its page; the page's button opens the form.
        banner.gameObject.SendMessage("OnClick");
        Engine.RunUntil(() => Object.FindObjectsOfType<DialogBase>().Any(d => d.Title == "Nt_Arena_OfflineRace_040"), 60);
        // The sign-up info request is sent exactly once and carries the sign-up path in its body.
        // The page address that was opened is checked next.
        Assert.Contains("offline_race/signup", server.Received.Single(r => r.Key == "offline_signup/info").Value);
        Assert.Equal("https://example.invalid/offline_race", Application.LastOpenedURL);
        Object.FindObjectsOfType<DialogBase>().Single(d => d.Title == "Nt_Arena_OfflineRace_040").ClickButton(0);
        var form = screen.GetComponentInChildren<OfflineSignUpForm>();
        Assert.True(form.gameObject.activeSelf);
        string[] typed = { "100", "2", "N", "A" };
        var inputs = form.GetComponentsInChildren<UIInput>();
        // Inputs are filled in child order, so the first input is the mobile number checked below.
        // This expects at most four inputs, one per typed value.
        for (int i = 0; i < inputs.Length; i++) inputs[i].value = typed[i];

        // A refusal the server explains shows its message and keeps the form; a sign-up taken closes it.
        server.Put("offline_signup/signup", "{\"data_headers\":{\"result_code\":98402},\"data\":{\"err_msg\":\"full\"}}");
        var signUp = Object.FindObjectsOfType<DialogBase>().Single(d => d.Title == "Nt_Arena_OfflineRace_009");
        // The sign-up dialog stays open after the refusal, so the same dialog is clicked again
        // below for the successful try.
        signUp.ClickButton(0);
        Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<DialogBase>().Any(d => d.Text == "full"), 100));
        Assert.True(form.gameObject.activeSelf);
        var sent = LitJson.JsonMapper.ToObject(server.Received.Single(r => r.Key == "offline_signup/signup").Value);
        Assert.Equal(1, (int)sent["offline_id"]);
        Assert.Equal("100", (string)sent["mobile_number"]);

        server.Put("offline_signup/signup", Reply("{}"));
        signUp.ClickButton(0);
        Assert.True(Engine.RunUntil(() => !form.gameObject.activeSelf, 100));
    }

    /// <summary>
    /// Shared by the two drag tests: opens the cheer panel from its banner and returns it once the
    /// scene is ready.
    /// </summary>
    NtActivityPanel OpenActivityPanel()
    {
        TapHomeBanner("activity_cheer");
        Assert.True(Engine.RunUntil(() => ui.IsCurrentScene(UIManager.ViewScene.NtActivityPanel) && ui.IsReadyViewScene, 60));
        return (NtActivityPanel)ui.GetUiBaseOfCurrentScene();
    }

    [Fact]
    public void ActivityPanelFromItsHomeBannerChoosesTheCampTheButtonIsDraggedOnto()
    {
        var screen = OpenActivityPanel();
        Assert.True(screen.ObjChoosePanel.activeSelf);

        GameObject button = screen.BtnChooseConfirm;
        button.SendMessage("OnPress", true);
        // A drag of -0.95 across reaches a camp and asks for confirmation. Confirming sends camp
        // 1, and the button then goes back to the screen's position.
        button.SendMessage("OnDrag", new Vector2(-0.95f, 0f));
        button.SendMessage("OnDragEnd");
        Object.FindObjectOfType<DialogBase>().ClickButton(0);
        Engine.RunUntil(() => screen.ObjExchangePanel.activeSelf, 60);

        Assert.Contains("\"camp\":1", server.Received.Last(r => r.Key == "activity_cheer/select_camp").Value);
        Assert.Equal("[21c3f0]12[-]", screen.TxtRewardNum.text);
        Assert.Equal(screen.transform.position, button.transform.position);
    }

    [Fact]
    public void ActivityPanelDropAwayFromBothCampsChoosesNothing()
    {
        var screen = OpenActivityPanel();

        // A drag of -0.5 ends between the camps, so no dialog opens and the button still returns
        // to the screen's position.
        screen.BtnChooseConfirm.SendMessage("OnDrag", new Vector2(-0.5f, 0f));
        screen.BtnChooseConfirm.SendMessage("OnDragEnd");

        Assert.Null(Object.FindObjectOfType<DialogBase>());
        Assert.Equal(screen.transform.position, screen.BtnChooseConfirm.transform.position);
    }

    [Fact]
    public void BackFlowFromItsHomeBannerOpensOnTheReachedDayWithItsMissionsListedAndRewards()
    {
        TapHomeBanner("back_flow");
        Assert.True(Engine.RunUntil(() => ui.IsCurrentScene(UIManager.ViewScene.NtBackFlowActivity) && ui.IsReadyViewScene, 60));
        var screen = (NtBackFlowActivity)ui.GetUiBaseOfCurrentScene();
        Engine.RunFrames(1);

        var days = screen.DayBtnContent.GetComponentsInChildren<NtBackFlowDayItem>();
        Assert.True(days[1].SelectFlag.activeSelf);
        Assert.False(days[0].SelectFlag.activeSelf);
        Assert.Equal("Day 2", screen.RewardDes.text);
        // The missions, one under the other by each one's bounds.
        var missions = screen.MissionContent.GetComponentsInChildren<NtBackFlowMissionItem>();
        // Only the completed mission, 3 of 3, has its progress wrapped in colour markup. The
        // unfinished 1 of 5 stays plain.
        Assert.Equal(new[] { "[58ff1d](3/3)[-]", "(1/5)" }, missions.Select(m => m.Process.text));
        Assert.Equal("Win\nonce", missions[0].Des.text);
        Assert.Equal(new[] { 0f, -100f }, missions.Select(m => m.transform.localPosition.y));
        Assert.True(screen.RewardType2.activeSelf);
        Assert.False(screen.RewardType2Item.GetComponent<NtBackFlowRewardItem>().Num.gameObject.activeSelf);
    }

    [Fact]
    public void GlobalServerActivityOpensFromItsHomeBanner()
    {
        TapHomeBanner("global_server_activity");

        Assert.NotNull(DialogOf<NtGlobalServerActivityDialog>());
    }

    [Fact]
    public void FriendRecruitLoadsEachIconOnceAcrossBatchAndQueue()
    {
        // Emblem ids run 0 to 6 and then 0 again, so one emblem repeats across the eight players.
        // The loaded list must still hold eight entries with none repeated.
        var players = Enumerable.Range(0, 8).Select(i => new NtFriendRecruitActivityInfo.FRPlayerInfo { EmblemId = i % 7, Rank = 3 }).ToList();
        var load = new NtFriendRecruitPlayerLoad();
        bool batchDone = false;
        var runner = new GameObject("Runner").AddComponent<UIBase>();
        bool done = false;
        runner.StartCoroutine(Run());
        // A local iterator started on a UIBase, so the coroutine runs in the frame loop. done is
        // set only after LoadAssetGroup's enumerator finishes, so batchDone is checked after the
        // whole group.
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

        // A sleeve reward with a count of 1 is expected to draw a 65 by 86 icon and show no count.
        item.SetData(new NtFriendRecruitActivityInfo.FRRewardInfo { RewardType = (int)UserGoods.Type.Sleeve, RewardUserGoodsId = 9, RewardNumber = 1 }, handler);
        Engine.RunFrames(2);

        Assert.Equal(65, icon.width);
        Assert.Equal(86, icon.height);
        // Passing true includes inactive children, so the hidden count label is still found.
        Assert.False(item.GetComponentInChildren<UILabel>(true).gameObject.activeSelf);
    }

    [Fact]
    public void ShareEventRewardIsBuiltFromTheGivenEntry()
    {
        var entry = new NtShareEventReward { RewardUserGoodsId = 44, reward_type = 2, reward_number = 5 };
        var target = new NtShareEventReward();

        // The reward is built on the target only, and the source entry's displayReward stays null.
        target.setDisplayReward(entry);

        Assert.Equal(5, target.displayReward.num);
        Assert.Equal(44, target.displayReward.UserGoodsData.Id);
        Assert.Null(entry.displayReward);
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

        // The arc and its parent scroll view sit at the origin, so world and local positions
        // match. The expected values fit a circle of radius 100 that touches the origin. mid at
        // height 0 stays at x 0. far at height 60 moves to 80 − 100 = −20, since √(100² − 60²) =
        // 80. outside at height 150 lies beyond the radius and keeps its x of 5.
        Engine.RunFrames(2);

        Assert.Equal(0f, mid.transform.position.x, 3);
        Assert.Equal(-20f, far.transform.position.x, 3);
        Assert.Equal(5f, outside.transform.position.x, 3);
    }
}
