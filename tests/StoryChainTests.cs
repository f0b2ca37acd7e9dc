/*
 * Tests that tapping the focused chapter on the flow-chart chapter selection plays out in one of
 * two ways. An unlocked chapter shows its summary dialog, then sends story/start and moves to
 * StoryBattle. A locked chapter shows its unlock-condition dialog instead and sends nothing. Each
 * test selects the section and registers the story/info reply before the shared helper opens the
 * view and taps, so the chart is built from those chapters.
 */
using System.Linq;
using UnityEngine;
using Wizard;
using Wizard.Story;
using Wizard.Story.ChapterSelection.FlowChart;
using Xunit;

public class StoryChainTests : StoryWorld
{
    /// <summary>
    /// Runs 300 frames so the chart's entrance finishes and one chapter carries its focus parts.
    /// Single() then fails the test if zero or several chapters are focused. The click goes to the
    /// only event listener under those parts.
    /// </summary>
    void OpenFlowChartAndTapFocusedChapter()
    {
        var view = Open<ChapterSelectionView>(UIManager.ViewScene.StoryChapterSelection);
        Engine.RunFrames(300);
        // Chapter objects with no ChapterData are skipped, as are data-backed ones whose focus
        // parts are absent.
        var focused = view.GetComponentsInChildren<ChapterObject>().Where(x => x.ChapterData != null)
            .Select(x => x.GetComponentInChildren<FocusedChapterObjectParts>()).Single(x => x != null);
        focused.GetComponentsInChildren<UIEventListener>().Single().SendMessage("OnClick");
    }

    [Fact]
    public void SelectingAChapterRunsSummaryThenStartsTheStory()
    {
        SelectSection(UIManager.ViewScene.StoryChapterSelection);
        // Chapter 1 is cleared (status 1) and chapter 2 is not. Chapter sets story_id to id * 100,
        // so chapter 2 gives story_id 200, which is checked in the request below.
        PutStoryInfo(Chapter(1, 1), Chapter(2, 0));
        Server.Put("story/start", "{\"data_headers\":{\"result_code\":1},\"data\":{}}");

        OpenFlowChartAndTapFocusedChapter();
        var summary = Dialogs().Single();
        Assert.Equal("Story_0028", summary.Title);
        summary.ClickButton(0);
        // RunUntil stops after 120 frames either way, so the next assertion is what catches a
        // scene that never changed.
        Engine.RunUntil(() => UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.StoryBattle, 120);

        Assert.Equal(UIManager.ViewScene.StoryBattle, UIManager.GetInstance().GetCurrentScene());
        Assert.Contains("\"story_id\":200", Server.Received.Single(x => x.Key == "story/start").Value);
        Assert.Equal(2, Data.SelectedStoryInfo.ChapterId);
        Assert.True(Data.SelectedStoryInfo.IsFirstHalf);
        Assert.False(Data.SelectedStoryInfo.IsPlayVoice);
    }

    [Fact]
    public void LockedChapterShowsItsUnlockConditionAndStartsNothing()
    {
        SelectSection(UIManager.ViewScene.StoryChapterSelection);
        // The extra members are appended inside the chapter's JSON object, making chapter 2 locked
        // with its own condition text.
        PutStoryInfo(Chapter(1, 1), Chapter(2, 0, ",\"is_locked\":true,\"unlock_condition_text\":\"Clear 1\""));

        OpenFlowChartAndTapFocusedChapter();
        Engine.RunFrames(10);

        Assert.Equal("Story_UnlockConditionDialog_Title", Dialogs().Single().Title);
        Assert.DoesNotContain(Server.Received, x => x.Key == "story/start");
        // The locked tap must not reach the point where the chapter is stored on the selected
        // story.
        Assert.Null(Data.SelectedStoryInfo.ChapterData);
    }
}
