using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The opening story view: the title hands a player in the tutorial to it, and taps walk it to the tutorial's map.</summary>
public class StoryPrologueTests : TestWorld
{
    public override void Dispose()
    {
        System.Environment.SetEnvironmentVariable("RESOURCE_SERVER_URL", null);
        base.Dispose();
    }

    static T Field<T>(Prologue prologue, string name)
    {
        return (T)typeof(Prologue).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(prologue);
    }

    [Fact]
    public void TitleOpensThePrologueForATutorialPlayerWhoseTapsLeadToTheTutorialMap()
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("load/index", "{\"data_headers\":{\"result_code\":1},\"data\":{\"user_tutorial\":{\"tutorial_step\":0},\"user_info\":{\"name\":\"P\"}}}");
            server.Put("story/section", "{\"data_headers\":{\"result_code\":1},\"data\":{\"section_list\":[{\"story_section_id\":0,\"name\":\"Tutorial\",\"is_leader_select\":false}]}}");
            System.Environment.SetEnvironmentVariable("RESOURCE_SERVER_URL", server.Url);
            TitleStepsTests.BootToTitle(server);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance() != null && UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.Prologue, 600));
            var view = (Prologue)UIManager.GetInstance().GetUiBaseOfCurrentScene();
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

            Assert.Equal(UIManager.ViewScene.AreaSelect, UIManager.GetInstance().GetCurrentScene());
            Assert.True(Data.SelectedStoryInfo.IsTutorial);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsReadyViewScene, 300));
            var chapters = UIManager.GetInstance().GetUiBaseOfCurrentScene().GetComponentsInChildren<ChapterSelectButton>().Where(x => x.name.StartsWith("chapterlist_"));
            Assert.Equal(new[] { 1 }, chapters.Select(x => x.ChapterData.ChapterId));

            // The tutorial chapter starts with no server call, through its summary.
            Engine.RunFrames(300);
            chapters.Single().GetComponentInChildren<BoxCollider>(true).SendMessage("OnClick");
            Engine.RunFrames(2);
            Object.FindObjectsOfType<DialogBase>().Single().OnClickButton(0);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.Scenario, 120));
            Assert.Equal((1, ScenarioPart.FirstHalf), (Data.SelectedStoryInfo.ChapterId, Data.SelectedStoryInfo.Part));
            Assert.DoesNotContain(server.Received, x => x.Key == "story/start");
        }
    }
}
