using System.Linq;
using System.Reflection;
using UnityEngine;
using Wizard;
using Wizard.Story;
using Wizard.Story.ChapterSelection.FlowChart;
using Xunit;

/// <summary>The story from its section list to a chapter's scenario and back, on the shipped replies and scenario files.</summary>
public class StorySelectPageTests : StoryWorld
{
    static void Tap(ScenarioUI view)
    {
        view.Background.GetColliderEventListener().onClick(null);
        Engine.RunFrames(2);
    }

    static string MessageText(ScenarioUI view)
    {
        var window = typeof(ScenarioUI).GetField("_messageWindow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
        return ((UILabel)typeof(ScenarioMessageWindow).GetField("_messageLabel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window)).text;
    }

    [Fact]
    public void SectionChapterScenarioFinishAndBackToTheChapters()
    {
        Data.SelectedStoryInfo = new SelectedStoryInfo(StoryType.MainStory);
        var page = Open<StorySelectPage>(UIManager.ViewScene.StorySelectPage);
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsReadyViewScene, 300));
        var buttons = page.GetComponentsInChildren<UIButton>().Where(x => x.name.StartsWith("section_")).ToList();
        Assert.Equal(new[] { "Main Story" }, buttons.Select(x => x.GetComponentInChildren<UILabel>().text));

        EventDelegate.Execute(buttons[0].onClick);
        Assert.Equal(UIManager.ViewScene.StoryChapterSelection, UIManager.GetInstance().GetCurrentScene());
        Assert.Equal(2, Data.SelectedStoryInfo.SectionId);
        var view = (ChapterSelectionView)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsReadyViewScene, 300));
        Engine.RunFrames(300);
        view.GetComponentsInChildren<ChapterObject>().Where(x => x.ChapterData != null).Select(x => x.GetComponentInChildren<FocusedChapterObjectParts>())
            .Single(x => x != null).GetComponentsInChildren<UIEventListener>().Single().SendMessage("OnClick");
        Dialogs().Single().OnClickButton(0);
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.StoryBattle, 120));
        Assert.Contains("\"story_id\":101", Server.Received.Single(x => x.Key == "story/start").Value);

        // The story battle view (the battle's own) plays the first half's scenario.
        var scenario = Open<ScenarioUI>(UIManager.ViewScene.Scenario);
        Assert.True(Engine.RunUntil(() => MessageText(scenario) == "A new day begins.", 300));
        Tap(scenario);
        Tap(scenario);
        Assert.Equal("Let us go.", MessageText(scenario));
        Tap(scenario);
        Tap(scenario);
        Engine.RunFrames(120);
        Tap(scenario);
        Assert.True(Engine.RunUntil(() => GameObject.Find("BattleResult") != null, 300));
        var result = GameObject.Find("BattleResult");
        Assert.Equal(new[] { "UserGoods_Item_1 x100" }, result.GetComponentsInChildren<UILabel>().Select(x => x.text));
        UIEventListener.Get(result).onClick(result);

        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.StoryChapterSelection, 300));
        Assert.Contains("\"chapter_id\":1", Server.Received.Single(x => x.Key == "story/finish").Value);
        Engine.RunFrames(2);
        Assert.True(scenario == null);
    }
}
