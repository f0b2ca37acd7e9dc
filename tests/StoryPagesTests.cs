using System.Linq;
using System.Reflection;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.Story;
using Xunit;

/// <summary>The solo play's further screens: the quest's sections and the class selection from the home screen.</summary>
public class StoryPagesTests : TestWorld
{
    /// <summary>
    /// The mypage/index reply that opens a quest; its name is the title later read from the top
    /// bar.
    /// </summary>
    const string QuestOpenReply = "{\"data_headers\":{\"result_code\":1},\"data\":{\"server_time\":1000," +
        "\"quest_open_info\":{\"is_open\":true,\"name\":\"Wonder Quest\",\"is_display_badge\":true,\"end_time\":\"2030-01-01 00:00:00\"}}}";

    readonly GameServerStandIn _server = new GameServerStandIn();

    /// <summary>
    /// Replaces Data.MyPageNotifications and clears the environment variable, because both are
    /// static state that would otherwise carry into the next test.
    /// </summary>
    public override void Dispose()
    {
        _server.Dispose();
        Data.MyPageNotifications = new MyPageNotifications();
        System.Environment.SetEnvironmentVariable("RESOURCE_SERVER_URL", null);
        base.Dispose();
    }

    /// <summary>The home screen's solo play item, with a quest open, its quest card tapped.</summary>
    QuestSelectionPage OpenQuest()
    {
        // Records the solo play first tips as finished before the home screen opens.
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.SoroPlay);
        _server.Put("mypage/index", QuestOpenReply);
        CustomPreference.SetApplicationServerURL(_server.Url);
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        BuildGameManagers();
        // MyPageMenuIndex makes the home screen open on the solo play item rather than its
        // default.
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage, new UIManager.ChangeViewSceneParam { MyPageMenuIndex = (int)MyPageMenu.MenuIndex.SoloPlay });
        var menu = (MyPageMenu)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        // Waits for setup, then 60 more frames before the button is used.
        Assert.True(Engine.RunUntil(() => menu.IsSetupComplete, 300));
        Engine.RunFrames(60);
        var item = (MyPageItemSoroPlay)menu.MenuItems[(int)MyPageMenu.MenuIndex.SoloPlay];
        // The button is private, so it is read by reflection through Field.
        var questButton = Field<UIButton>(item, "_questButton");
        // EventDelegate.Execute calls the onClick delegates directly, with no touch or collider
        // involved.
        EventDelegate.Execute(questButton.onClick);
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsReadyViewScene, 300));
        return (QuestSelectionPage)UIManager.GetInstance().GetUiBaseOfCurrentScene();
    }

    [Fact]
    public void QuestCardListsTheEventStorysSectionsAndALeaderSectionOpensTheClassSelection()
    {
        var page = OpenQuest();
        Assert.Equal(StoryType.EventStory, Data.SelectedStoryInfo.StoryType);
        Assert.Contains(_server.Received, x => x.Key == "event_story/section");
        Assert.Equal("Wonder Quest", Field<UILabel>(page.GetComponentInChildren<TopBar>(), "_titleLabel").text);
        var buttons = page.GetComponentsInChildren<UIButton>().Where(x => x.name.StartsWith("section_")).ToList();
        // Section buttons are found by their section_ name prefix; exactly one, labelled Quest, is
        // expected.
        Assert.Equal(new[] { "Quest" }, buttons.Select(x => x.GetComponentInChildren<UILabel>().text));

        EventDelegate.Execute(buttons[0].onClick);
        Assert.Equal(UIManager.ViewScene.ClassSelectionPage, UIManager.GetInstance().GetCurrentScene());
        // The tapped section's id, 20, is stored on the selected story when the page changes.
        Assert.Equal(20, Data.SelectedStoryInfo.SectionId);
    }

    [Fact]
    public void ClassSelectionListsTheLeadersAndTheChosenOneLeadsTheSectionsChapters()
    {
        EventDelegate.Execute(OpenQuest().GetComponentsInChildren<UIButton>().Single(x => x.name == "section_20").onClick);
        var page = UIManager.GetInstance().GetUiBaseOfCurrentScene();
        Assert.True(UIManager.GetInstance().IsReadyViewScene);
        var buttons = page.GetComponentsInChildren<ClassSelectionButton>();
        // The class buttons must be in class id order, 1 through 8.
        Assert.Equal(Enumerable.Range(1, 8), buttons.Select(x => x.ClassCharacterMasterData.class_id));

        // The third button's listener is invoked directly; it carries class 3, so character id 3
        // is expected.
        UIEventListener.Get(buttons[2].gameObject).onClick(buttons[2].gameObject);
        Assert.Equal(3, Data.SelectedStoryInfo.SectionCharaId);
        Assert.Equal(UIManager.ViewScene.StoryChapterSelection, UIManager.GetInstance().GetCurrentScene());
        Assert.True(Engine.RunUntil(() => _server.Received.Any(x => x.Key == "event_story/info"), 300));
        // Last is used because only the most recent event_story/info request must carry the chosen
        // character.
        Assert.Contains("\"chara_id\":3", _server.Received.Last(x => x.Key == "event_story/info").Value);
        var chapters = UIManager.GetInstance().GetUiBaseOfCurrentScene();
        Assert.True(Engine.RunUntil(() => chapters.GetComponentsInChildren<Wizard.Story.ChapterSelection.FlowChart.ChapterObject>().Any(x => x.ChapterData?.ChapterId == 1), 300));
    }

    /// <summary>
    /// Reads a non-public instance field by name. Private fields declared on a base type are not
    /// found, and a missing field makes GetField return null, so GetValue then throws.
    /// </summary>
    static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }
}
