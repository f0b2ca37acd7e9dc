/*
 * Tests that the flow-chart chapter selection is built from the story/info reply. Unreleased
 * chapters are left out, the rest are ordered newest first, and only the newest shows its focus
 * parts once the entrance frames have run. The second test checks that a chapter with a battle
 * loads its enemy's AI deck and basic data from the shipped CSVs before the view scene reports
 * ready.
 */
using System.Linq;
using UnityEngine;
using Wizard;
using Wizard.Story.ChapterSelection.FlowChart;
using Xunit;

public class StoryFlowChartTests : StoryWorld
{
    [Fact]
    public void FlowChartLaysOutReleasedChaptersAndFocusesTheNewestAfterItsEntrance()
    {
        SelectSection(UIManager.ViewScene.StoryChapterSelection);
        // Chapter 3 has is_released false, so only chapters 2 and 1 should get objects.
        PutStoryInfo(Chapter(1, 1), Chapter(2, 0), Chapter(3, 0, ",\"is_released\":false"));

        var view = Open<ChapterSelectionView>(UIManager.ViewScene.StoryChapterSelection);
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsReadyViewScene, 300));
        var chapters = view.GetComponentsInChildren<ChapterObject>(true).Where(x => x.ChapterData != null).ToList();
        // Inactive objects are included (the true argument), and child order is newest first.
        Assert.Equal(new[] { "Chapter 2", "Chapter 1" }, chapters.Select(x => x.name));

        // The focus parts only become active after the entrance, hence the extra 300 frames.
        Engine.RunFrames(300);
        var focused = chapters[0].GetComponentInChildren<FocusedChapterObjectParts>(true);
        Assert.True(focused.gameObject.activeSelf);
        Assert.False(chapters[1].GetComponentInChildren<FocusedChapterObjectParts>(true).gameObject.activeSelf);
        // Empty labels are dropped; the first two texts are the two words of the title 2nd Road
        // that StoryWorld's summary file gives chapter 2.
        Assert.Equal(new[] { "2nd", "Road" }, focused.GetComponentsInChildren<UILabel>(true).Select(x => x.text).Where(x => x != "").Take(2));
    }

    [Fact]
    public void ABattleChapterHasItsEnemysAiLoadedFromTheShippedCsvsBeforeTheChartIsReady()
    {
        // Emptied so the assertions below can only pass if opening the chart loads the AI data
        // itself.
        Data.Master.LoadedAICsvList.Clear();
        Data.Master.AIDeckDic.Clear();
        SelectSection(UIManager.ViewScene.StoryChapterSelection);
        // Enemy AI id 1 is looked up as the key deck_1 in the deck dictionary checked below.
        PutStoryInfo(Chapter(1, 1), Chapter(2, 0, ",\"exists_battle\":true,\"enemy_ai_id\":1"));

        Open<ChapterSelectionView>(UIManager.ViewScene.StoryChapterSelection);
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsReadyViewScene, 300));

        Assert.Equal(new[] { 100011010 }, Data.Master.AIDeckDic["deck_1"].Select(x => x.CardID));
        Assert.Contains(Data.Master.AIBasicDataList, x => x.CardID == 100011010);
        Assert.False(Data.StoryInfo.FindChapterData(2).IsMaintenanceChapter);
    }
}
