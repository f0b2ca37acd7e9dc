/*
 * Drives the guidance steps of the home screen's battle item and of the card pack view against a
 * test server. It also checks the CSV readers on a missing file, the guidance GUI's list, the
 * device check that picks simple effects, and the notice widget. The constructor points the
 * application at this test's server, creates the boot and network components and runs one frame.
 * xUnit makes a new instance for each test, so each test has its own server, which Dispose closes
 * before the base teardown. Progress is read through NtTutorialUtils, and finished steps are also
 * checked as tutorial/update_action requests.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using Cute;
using GameServer;
using Tutorial;
using UnityEngine;
using Wizard;
using Xunit;
using Zenvalor;

public class GuideTests : TestWorld
{
    readonly GameServerStandIn server = new GameServerStandIn();

    public GuideTests()
    {
        // The URL is set first, before the components that use the network exist.
        CustomPreference.SetApplicationServerURL(server.Url);
        new GameObject("BootSystem").AddComponent<BootSystem>();
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        Engine.Frame();
    }

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    // A config file that is not shipped gives no rows, whichever reader reads it.
    [Fact]
    public void MissingConfigFileGivesNoRowsInEveryReader()
    {
        // The collections are made here and passed in, so their emptiness afterwards shows the
        // readers added nothing to them.
        var reader = ZenvalorLoadCsvData.GetInst();
        var dict = new Dictionary<int, ZenvalorSkinData>();
        var list = new List<ZenvalorLoadingTipData>();
        var common = new Dictionary<int, ZenvalorShareConfig>();
        reader.StartToLoadDict<ZenvalorSkinData>("Csv/missing", dict, "skin_id");
        reader.StatToLoadCommonList<ZenvalorLoadingTipData>("Csv/missing", list);
        reader.StartToLoadCommonDict<ZenvalorShareConfig>("Csv/missing", common);
        Assert.Empty(dict);
        Assert.Empty(list);
        Assert.Empty(common);
    }

    /// <summary>
    /// True once the given step of the battle page is recorded as finished. Steps 1 to 3 are the
    /// battle item's wait, its card press and its rotation button press.
    /// </summary>
    static bool Done(int id)
    {
        return NtTutorialUtils.GetInstance().IsTutorialPageIdFinished(NtTutorialPageId.BattlePage, id);
    }

    // The home screen's battle item runs its page's steps: a wait, a press of the free match card
    // (which opens its formats), then a masked highlight of the step's size with its hands on the
    // rotation format button, whose press is passed on to the button (the decks are asked for).
    [Fact]
    public void HomeScreenBattleItemRunsItsGuidanceStepsOnItsCards()
    {
        TitleStepsTests.BootToTitle(server);
        Assert.True(Engine.RunUntil(AtHome, 3000));
        var battle = (MyPageItemBattle)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Battle];
        var card = battle.transform.Find("Panel0").GetComponent<UIButton>();
        var rotation = battle.transform.Find("_rotationButtonFreeMatch").GetComponent<UIButton>();

        // Step 1 starts unfinished and finishes by itself within 200 frames, as the wait. Step 2
        // is still open five frames later and finishes only on the card press.
        Assert.False(Done(1));
        Assert.True(Engine.RunUntil(() => Done(1), 200));
        Engine.RunFrames(5);
        Assert.False(Done(2));
        card.OnClick();
        Engine.RunFrames(2);
        Assert.True(Done(2));
        Assert.True(battle.transform.Find("_formatSelectRootFreeMatch").gameObject.activeSelf);

        // The highlight appears some frames after the formats open, so the test waits for it
        // before checking its parent, position, size and hands.
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<NtTutorialHighLight>() != null, 100));
        var highLight = Object.FindObjectOfType<NtTutorialHighLight>();
        Assert.Same(rotation.transform, highLight.transform.parent);
        Assert.Equal(new Vector3(120f, -40f, 0f), highLight.transform.localPosition);
        Assert.Equal(new Vector2(200f, 80f), highLight.GetComponent<UIWidget>().localSize);
        Assert.Equal(new Vector3(10f, 20f, 0f), highLight.transform.Find("SmallHand_Arrow").localPosition);
        Assert.NotNull(highLight.transform.Find("BigHand_RightBottom"));

        // No deck request is sent before the press. Pressing the highlight finishes step 3,
        // removes the highlight and passes the press on, so deck/info is asked for and the current
        // format becomes rotation.
        Assert.DoesNotContain(server.Received, r => r.Key == "deck/info");
        highLight.SendMessage("OnClick");
        Engine.RunFrames(2);
        Assert.True(Done(3));
        Assert.Null(Object.FindObjectOfType<NtTutorialHighLight>());
        Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == "deck/info"), 120));
        Assert.Equal(Format.Rotation, Data.CurrentFormat);
        // Three finished steps give three tutorial/update_action requests, and the last one
        // carries tutorial id 3.
        Assert.True(Engine.RunUntil(() => server.Received.Count(r => r.Key == "tutorial/update_action") == 3, 120));
        Assert.Contains("\"tutorial_id\":3", server.Received.Last(r => r.Key == "tutorial/update_action").Value);

        // Done steps are not shown again when the home screen opens once more.
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage);
        Assert.True(Engine.RunUntil(AtHome, 600));
        // After 200 idle frames and a card press, no highlight appears and no fourth update
        // request is sent.
        Engine.RunFrames(200);
        battle = (MyPageItemBattle)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Battle];
        battle.transform.Find("Panel0").GetComponent<UIButton>().OnClick();
        Engine.RunFrames(100);
        Assert.Null(Object.FindObjectOfType<NtTutorialHighLight>());
        Assert.Equal(3, server.Received.Count(r => r.Key == "tutorial/update_action"));
    }

    // The footer's shop button opens the card packs, whose page runs its steps: a wait, then an
    // arrow on the pack's purchase buttons, done by a tap.
    [Fact]
    public void GachaViewRunsItsGuidanceStepsOnItsPurchaseButtons()
    {
        TitleStepsTests.BootToTitle(server);
        Assert.True(Engine.RunUntil(AtHome, 3000));
        // The shop button changes the scene within the same call, so the gacha scene is asserted
        // without running frames.
        UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Shop].gameObject.SendMessage("OnClick");
        Assert.Equal(UIManager.ViewScene.Gacha, UIManager.GetInstance().GetCurrentScene());

        // Step 4 of the gacha page is the wait and finishes by itself. Step 5 finishes on the
        // arrow's tap.
        Assert.True(Engine.RunUntil(() => NtTutorialUtils.GetInstance().IsTutorialPageIdFinished(NtTutorialPageId.GachaPage, 4), 200));
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<NtTutorialPanelArrow>() != null, 100));
        var arrow = Object.FindObjectOfType<NtTutorialPanelArrow>();
        // The arrow is placed under the same parent as the first purchase button.
        Assert.Same(UIManager.GetInstance().GetUiBaseOfCurrentScene().GetComponentInChildren<GachaPackAreaLayout>().PurchaseButtons[0].transform.parent, arrow.transform.parent);
        arrow.SendMessage("OnClick");
        Engine.RunFrames(2);
        Assert.True(NtTutorialUtils.GetInstance().IsTutorialPageIdFinished(NtTutorialPageId.GachaPage, 5));
        Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == "tutorial/update_action" && r.Value.Contains("\"tutorial_id\":5")), 120));
    }

    [Fact]
    public void GuidanceGuiListsTheRecords()
    {
        var gui = new GameObject("NtTutorialGUI").AddComponent<NtTutorialGUI>();
        // mListStr is private and is read by reflection. It holds five labelled entries, numbered
        // 1 to 5 in order.
        var list = (List<string>)typeof(NtTutorialGUI).GetField("mListStr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gui);
        Assert.Equal(new[] { "引导ID:1", "引导ID:2", "引导ID:3", "引导ID:4", "引导ID:5" }, list);
    }

    // The game scene's start runs the device check.
    static void RunDeviceCheck(string model)
    {
        // Sets the model the check reads and runs three frames for it. The finally block restores
        // PC, so later tests see it even if building or running frames throws.
        SystemInfo.deviceModel = model;
        try
        {
            BuildGameManagers();
            Engine.RunFrames(3);
        }
        finally
        {
            SystemInfo.deviceModel = "PC";
        }
    }

    [Fact]
    public void ListedLowEndDeviceGetsSimpleEffects()
    {
        // Before any check the memory quality is Level_3. A listed model then turns simple effects
        // on and turns the scenario effect and leader animation preferences off.
        Assert.Equal(NtSimpleEffectUtils.MemoryQualityLevel.Level_3, NtSimpleEffectUtils.GetInstance().GetMemoryQualityLevel());
        RunDeviceCheck("LowEndPhone X2");
        Assert.True(NtSimpleEffectMgr.GetInstance().isShowSimpleEffect());
        Assert.False(PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.NT_SCENARIO_EFFECT));
        Assert.False(PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.SHOW_LEADER_ANIMATION));
    }

    [Fact]
    public void UnlistedDeviceKeepsFullEffectsDespiteAnEmptyListEntry()
    {
        RunDeviceCheck("Desktop");
        // An unlisted model leaves the simple battle effect preference at 3 and simple effects
        // off.
        Assert.Equal(3, PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.NT_SIMPLE_BATTLE_EFFECT));
        Assert.False(NtSimpleEffectMgr.GetInstance().isShowSimpleEffect());
        Assert.True(PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.NT_SCENARIO_EFFECT));
    }

    [Fact]
    public void SimpleEffectsTurnedOffByHandStayOff()
    {
        // A stored value of -1 is the hand-set off state, and the check on a listed model does not
        // overwrite it.
        PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.NT_SIMPLE_BATTLE_EFFECT, -1);
        RunDeviceCheck("LowEndPhone");
        Assert.Equal(-1, PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.NT_SIMPLE_BATTLE_EFFECT));
    }

    static ZenvalorNoticeWidget MakeNoticeWidget()
    {
        // The managers are built first, then the widget is added and one frame runs so it has
        // started. It stays inactive until a notice is played.
        BuildGameManagers();
        var widget = new GameObject("Notice").AddComponent<ZenvalorNoticeWidget>();
        Engine.Frame();
        return widget;
    }

    static T Field<T>(ZenvalorNoticeWidget w, string name)
    {
        // Reads a private instance field by name. A wrong name makes GetField return null, and
        // GetValue then throws NullReferenceException.
        return (T)typeof(ZenvalorNoticeWidget).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w);
    }

    [Fact]
    public void NoticeWidgetShowsItsStateThenHides()
    {
        var widget = MakeNoticeWidget();
        Assert.False(widget.gameObject.activeSelf);

        // Playing a notice puts the widget in Notice state, shows the notice object, hides the
        // sound object and puts the text on its label. Within 300 frames it returns to Idle and
        // deactivates itself.
        widget.PlayNotice("Friend online");
        Assert.Equal(ZenvalorNoticeWidget.CurrentState.Notice, widget.state);
        Assert.True(Field<GameObject>(widget, "noticeObj").activeSelf);
        Assert.False(Field<GameObject>(widget, "soundObj").activeSelf);
        Assert.Equal("Friend online", Field<UILabel>(widget, "lbl_NoticeInfo").text);

        Assert.True(Engine.RunUntil(() => widget.state == ZenvalorNoticeWidget.CurrentState.Idle, 300));
        Assert.False(widget.gameObject.activeSelf);
    }
}
