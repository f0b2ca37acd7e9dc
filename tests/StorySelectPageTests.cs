using System.Linq;
using UnityEngine;
using Wizard;
using Wizard.Story;
using Wizard.Story.ChapterSelection.FlowChart;
using Xunit;

/// <summary>The story's section list, from the shipped section and chapter replies to the chosen chapter's start.</summary>
public class StorySelectPageTests : StoryWorld
{
    [Fact]
    public void SectionListOpensTheSectionsChaptersWhoseChapterStarts()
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
        Assert.Equal(1, Data.SelectedStoryInfo.ChapterId);
    }
}
