using System.Linq;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>A story chapter from the story page through its battle and back, on the shipped replies and scenario files.</summary>
public class StorySelectPageTests : StoryWorld
{
    public StorySelectPageTests()
    {
        // As the title's load step does before the home screen.
        LoadCardMaster();
    }

    [Fact]
    public void ChapterPlaysItsFirstHalfItsBattleAndItsSecondHalfThenBackToTheChapters()
    {
        // The section, the chapter, its summary, a deck, story/start, then the first half in StoryBattle.
        var battle = PlayToTheBattle(out var firstHalf);
        Assert.Equal(new[] { "", "A new day begins.", "Let us go." }, firstHalf);
        Assert.Contains("\"story_id\":101", Server.Received.Single(x => x.Key == "story/start").Value);

        // The battle against the chapter's AI, with the deck chosen.
        Assert.Equal(UIManager.ViewScene.Battle, UIManager.GetInstance().GetCurrentScene());
        Assert.All(BattleManagerBase.GetIns().BattlePlayer.HandCardList, c => Assert.Contains(c.CardId, new[] { 100011020, 100011030 }));
        Assert.True(PlayToTheEnd(battle));
        Assert.True(BattleManagerBase.GetIns().IsPlayerWin);
        battle.ResultDialog.OnClickButton(1);

        // The second half, then the chapter selection.
        Assert.Equal(UIManager.ViewScene.Scenario, UIManager.GetInstance().GetCurrentScene());
        var scenario = (ScenarioUI)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        Assert.Equal(new[] { "", "The battle is won.", "We go on." }, TapThrough(scenario));
        Assert.Equal(UIManager.ViewScene.StoryChapterSelection, UIManager.GetInstance().GetCurrentScene());
        Engine.RunFrames(150);
        Assert.True(scenario == null);
        Assert.Empty(Object.FindObjectsOfType<ScenarioUI>());
    }
}
