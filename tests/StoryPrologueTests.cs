using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.Battle.Tutorial;
using Xunit;

/// <summary>The main tutorial: the title hands a new player to the prologue, whose taps lead to the tutorial's map, chapters and battles, then the login bonus and the home screen.</summary>
public class StoryPrologueTests : TestWorld
{
    public override void Dispose()
    {
        System.Environment.SetEnvironmentVariable("RESOURCE_SERVER_URL", null);
        base.Dispose();
    }

    static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    static UIBase Current => UIManager.GetInstance().GetUiBaseOfCurrentScene();

    /// <summary>The scenario in view tapped through to its end; the lines shown on the way.</summary>
    static string[] PlayScenario()
    {
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.Scenario, 300));
        return StoryWorld.TapThrough((ScenarioUI)Current).Where(x => x != "").ToArray();
    }

    /// <summary>The tutorial battle in view played to its end and its result closed; the battle's manager.</summary>
    static BattleManagerBase PlayBattle()
    {
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.Battle && Current is BattleControl, 300));
        var view = (BattleControl)Current;
        var mgr = BattleManagerBase.GetIns();
        Assert.True(StoryWorld.PlayToTheEnd(view));
        Assert.True(mgr.IsPlayerWin);
        view.ResultDialog.ClickButton(0);
        return mgr;
    }

    [Fact]
    public void NewPlayerGoesFromThePrologueThroughTheTutorialsChaptersAndBattlesToTheLoginBonusAndTheHomeScreen()
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("load/index", "{\"data_headers\":{\"result_code\":1},\"data\":{\"user_tutorial\":{\"tutorial_step\":0},\"user_info\":{\"name\":\"P\"},\"card_master_update_info\":\"1\"," +
                "\"login_bonus\":{\"bg_image_name\":\"bg_1\",\"title\":\"Welcome\",\"this_time_reward_index\":1,\"is_exist_next_time_reward\":true,\"is_exist_next_lap\":false," +
                "\"start_date\":\"2026-12-01 00:00:00\",\"end_date\":\"2026-12-31 00:00:00\",\"reward_list\":[{\"reward_type\":1,\"reward_detail_id\":1,\"reward_number\":100}," +
                "{\"reward_type\":4,\"reward_detail_id\":5,\"reward_number\":1},{\"reward_type\":1,\"reward_detail_id\":2,\"reward_number\":3}]}}}");
            System.Environment.SetEnvironmentVariable("RESOURCE_SERVER_URL", server.Url);
            TitleStepsTests.BootToTitle(server);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance() != null && UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.Prologue, 600));
            var view = (Prologue)Current;
            var tapIcon = Field<UISprite>(view, "TapIcon");
            var typeWriter = Field<TypewriterEffect>(view, "m_PrologueTypeWriter");

            Assert.True(Engine.RunUntil(() => typeWriter.gameObject.activeSelf, 300));
            Assert.Equal("Arisa", Field<ClassInfoParts>(view, "_classInfo").GetComponentInChildren<UILabel>(true).text);
            var bgArea = Field<UIButton>(view, "BgArea");
            EventDelegate.Execute(bgArea.onClick);
            Assert.True(tapIcon.gameObject.activeSelf);
            EventDelegate.Execute(bgArea.onClick);
            Assert.False(tapIcon.gameObject.activeSelf);
            Engine.RunFrames(2);
            EventDelegate.Execute(bgArea.onClick);

            // The tutorial's map offers its first chapter, which starts with no server call, through its summary.
            Assert.Equal(UIManager.ViewScene.AreaSelect, UIManager.GetInstance().GetCurrentScene());
            Assert.True(Data.SelectedStoryInfo.IsTutorial);
            void TapTheLastChapter(params int[] shown)
            {
                Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.AreaSelect && UIManager.GetInstance().IsReadyViewScene, 300));
                Engine.RunFrames(300);
                var chapters = Current.GetComponentsInChildren<ChapterSelectButton>().Where(x => x.name.StartsWith("chapterlist_")).ToList();
                Assert.Equal(shown, chapters.Select(x => x.ChapterData.ChapterId));
                chapters.Last().GetComponentInChildren<BoxCollider>(true).SendMessage("OnClick");
                Engine.RunFrames(2);
                Object.FindObjectsOfType<DialogBase>().Single().ClickButton(0);
            }
            TapTheLastChapter(1);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.Scenario, 120));
            Assert.Equal((1, ScenarioPart.FirstHalf), (Data.SelectedStoryInfo.ChapterId, Data.SelectedStoryInfo.Part));

            // Each chapter's story brings the tutorial to the chapter's step, which opens the next scene:
            // the first battle, the second chapter, its battle, the third chapter, then the map again.
            int Step() => Data.Load.data._userTutorial.tutorial_step;
            Assert.Equal(new[] { "Welcome to the world." }, PlayScenario());
            Assert.Equal(1, Step());
            Assert.IsType<Tutorial1BattleMgr>(PlayBattle());
            Assert.Equal(new[] { "The first battle is won.", "A harder one waits." }, PlayScenario());
            Assert.Equal(11, Step());
            Assert.IsType<Tutorial2BattleMgr>(PlayBattle());
            Assert.Equal(new[] { "Both battles are won.", "The map shows the way on." }, PlayScenario());
            Assert.Equal(21, Step());
            Assert.Equal(new[] { "1", "11", "21" }, server.Received.Where(x => x.Key == "tutorial/update").Select(x => LitJson.JsonMapper.ToObject(x.Value)["tutorial_step"].ToString()));

            // The fourth chapter starts in its battle; its second half is the tutorial's last scenario.
            TapTheLastChapter(1, 2, 3, 4);
            Assert.IsType<Tutorial3BattleMgr>(PlayBattle());
            Assert.Equal(new[] { "The last battle is won.", "The journey is yours now." }, PlayScenario());
            Assert.Equal(31, Step());
            Assert.DoesNotContain(server.Received, x => x.Key == "story/start" || x.Key == "story/finish");

            // The login bonus the load gave, this time's reward marked; a tap opens the home screen.
            Assert.Equal(UIManager.ViewScene.LoginBonus, UIManager.GetInstance().GetCurrentScene());
            var bonus = Current;
            Assert.Equal("Welcome", Field<UILabel>(bonus, "_titleLabel").text);
            var rewards = bonus.GetComponentsInChildren<UILabel>().Where(x => x.name.StartsWith("reward_")).ToList();
            Assert.Equal(new[] { "UserGoods_Item_1 x100", "UserGoods_Sleeve_5 x1", "UserGoods_Item_2 x3" }, rewards.Select(x => x.text));
            Assert.Same(rewards[1].transform, Field<GameObject>(bonus, "_thisTimeMark").transform.parent);
            UIEventListener.Get(bonus.gameObject).onClick(bonus.gameObject);
            Assert.True(Engine.RunUntil(() => AtHome(), 600));
        }
    }
}
