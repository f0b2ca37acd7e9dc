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
        Server.Put("story/finish", "{\"data_headers\":{\"result_code\":1},\"data\":{\"achieved_info\":{\"reward_list\":[{\"reward_type\":4,\"reward_detail_id\":5,\"reward_number\":1}]}}}");
        Assert.True(PlayToTheEnd(battle));
        Assert.True(BattleManagerBase.GetIns().IsPlayerWin);

        // The battle's end reports the chapter won; its next shows the chapter's rewards and the report's missions.
        Assert.True(Engine.RunUntil(() => Server.Received.Any(x => x.Key == "story/finish"), 300));
        var report = Server.Received.Single(x => x.Key == "story/finish").Value;
        Assert.Contains("\"chapter_id\":1", report);
        Assert.Contains("\"is_success\":true", report);
        battle.ResultDialog.ClickButton(1);
        Assert.True(Engine.RunUntil(() => GameObject.Find("BattleResult") != null, 300));
        var result = GameObject.Find("BattleResult");
        Assert.Equal(new[] { "UserGoods_Item_1 x100", "UserGoods_Sleeve_5 x1" }, result.GetComponentsInChildren<UILabel>().Select(x => x.text));
        Assert.Equal(UIManager.ViewScene.Battle, UIManager.GetInstance().GetCurrentScene());
        UIEventListener.Get(result).onClick(result);

        // The second half, then the chapter selection, whose chapters enter with no fault.
        var faults = new System.Collections.Generic.List<string>();
        Application.logMessageReceived += (condition, stack, type) => { if (type == LogType.Exception) faults.Add(condition); };
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.Scenario, 10));
        var scenario = (ScenarioUI)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        Assert.Equal(new[] { "", "The battle is won.", "We go on." }, TapThrough(scenario));
        Assert.Equal(UIManager.ViewScene.StoryChapterSelection, UIManager.GetInstance().GetCurrentScene());
        Engine.RunFrames(150);
        Assert.True(scenario == null);
        Assert.Empty(Object.FindObjectsOfType<ScenarioUI>());
        Assert.Single(Server.Received, x => x.Key == "story/finish");
        Assert.Empty(faults);
    }
}
