/*
 * Runs the end-of-scenario processing for a cleared chapter with no battle. It starts
 * EndProcessingController's coroutine directly with a success parameter and a completion callback,
 * then waits for the BattleResult window. It checks the window's reward labels, that completion
 * waits for a tap, what story/finish reported, that the story BGM id is kept, and that the window
 * is gone afterwards.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using Wizard;
using Wizard.ScenarioEndProcessing;
using Xunit;

/// <summary>What runs once a story scenario has played: the report, the parameter reset and the rewards.</summary>
public class StoryScenarioEndTests : StoryWorld
{
    [Fact]
    public void ClearedChapterWithNoBattleIsReportedAndItsRewardsShown()
    {
        var info = SelectSection(UIManager.ViewScene.AreaSelect);
        info.SetChapterChara(11);
        // The chapter's own reward (type 1, id 2, count 3) is expected as the label
        // UserGoods_Item_2 x3, ahead of the sleeve reward from the story/finish reply.
        info.SetChapter(new StoryChapterData(JsonMapper.ToObject(Chapter(3, 0, ",\"rewards\":[{\"reward_type\":1,\"reward_id\":2,\"num\":3}]"))), null);
        // Set before the run so the end processing can be shown to leave it at 7.
        GameMgr.GetIns().GetDataMgr().SetStoryBgmID("7");
        Server.Put("story/finish", "{\"data_headers\":{\"result_code\":1},\"data\":{\"achieved_info\":{\"reward_list\":[{\"reward_type\":4,\"reward_detail_id\":5,\"reward_number\":1}]}}}");
        bool finished = false;

        // UIManager only hosts the coroutine; the callback flips finished once the processing
        // ends.
        UIManager.GetInstance().StartCoroutine(new EndProcessingController().ExecuteCoroutine(
            new EndProcessingParameter(info, false, ScenarioEndType.Normal, ScenarioResultType.Success), () => finished = true));

        Assert.True(Engine.RunUntil(() => GameObject.Find("BattleResult") != null, 300));
        var result = GameObject.Find("BattleResult");
        Assert.Equal(new[] { "UserGoods_Item_2 x3", "UserGoods_Sleeve_5 x1" }, result.GetComponentsInChildren<UILabel>().Select(x => x.text));
        // The processing must still be waiting for the result window to be tapped.
        Assert.False(finished);
        UIEventListener.Get(result).onClick(result);
        Assert.True(Engine.RunUntil(() => finished, 300));
        var report = Server.Received.Single(r => r.Key == "story/finish").Value;
        Assert.Contains("\"chapter_id\":3", report);
        Assert.Contains("\"is_success\":true", report);
        Assert.Equal("7", GameMgr.GetIns().GetDataMgr().StoryBgmId);
        Assert.Null(GameObject.Find("BattleResult"));
    }
}
