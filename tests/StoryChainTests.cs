using System.Linq;
using LitJson;
using UnityEngine;
using Wizard;
using Wizard.Story;
using Wizard.Story.ChapterSelection.FlowChart;
using Wizard.Story.ChapterSelection.SelectionProcessing.BattleResult;
using Xunit;

public class StoryChainTests : StoryWorld
{
    void OpenFlowChartAndTapFocusedChapter()
    {
        var view = Open<ChapterSelectionView>(UIManager.ViewScene.StoryChapterSelection);
        Engine.RunFrames(300);
        var focused = view.GetComponentsInChildren<ChapterObject>().Where(x => x.ChapterData != null)
            .Select(x => x.GetComponentInChildren<FocusedChapterObjectParts>()).Single(x => x != null);
        focused.GetComponentsInChildren<UIEventListener>().Single().SendMessage("OnClick");
    }

    [Fact]
    public void SelectingAChapterRunsSummaryThenStartsTheStory()
    {
        SelectSection(UIManager.ViewScene.StoryChapterSelection);
        PutStoryInfo(Chapter(1, 1), Chapter(2, 0));
        Server.Put("story/start", "{\"data_headers\":{\"result_code\":1},\"data\":{}}");

        OpenFlowChartAndTapFocusedChapter();
        var summary = Dialogs().Single();
        Assert.Equal("Story_0028", summary.Title);
        summary.OnClickButton(0);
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
        PutStoryInfo(Chapter(1, 1), Chapter(2, 0, ",\"is_locked\":true,\"unlock_condition_text\":\"Clear 1\""));

        OpenFlowChartAndTapFocusedChapter();
        Engine.RunFrames(10);

        Assert.Equal("Story_UnlockConditionDialog_Title", Dialogs().Single().Title);
        Assert.DoesNotContain(Server.Received, x => x.Key == "story/start");
        Assert.Null(Data.SelectedStoryInfo.ChapterData);
    }

    [Fact]
    public void BattleResultChainDecidesTheLeaderAndStartsTheNextBattle()
    {
        var info = SelectSection(UIManager.ViewScene.AreaSelect);
        info.SetSectionChara(11);
        info.SetChapter(new StoryChapterData(JsonMapper.ToObject(Chapter(3, 1, Battle + ",\"is_fixed_deck\":true"))), null);
        Server.Put("story/start", "{\"data_headers\":{\"result_code\":1},\"data\":{}}");
        GameMgr.GetIns().CreateBattleMgr();
        GameMgr.GetIns().SetBattleCtrl(new BattleControl());
        IProcessing[] chain = { new ChapterCharaDecider(), new DeckSelectionDialogDisplay(), new DeckSelectionConfirmDialogDisplay(), new DownloadInfoGetter(), new Download(), new BattleStarter() };
        for (int i = 0; i < chain.Length - 1; i++) chain[i].NextProcessing = chain[i + 1];

        var host = new GameObject("BattleResult").AddComponent<UIBase>();
        chain[0].Execute(new Parameter(host, info, Format.Rotation, DeckAttributeType.CustomDeck, null, null));
        Engine.RunUntil(() => UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.Battle, 120);

        Assert.Equal(UIManager.ViewScene.Battle, UIManager.GetInstance().GetCurrentScene());
        Assert.True(GameMgr.GetIns().GetBattleCtrl().IsBattleEnded);
        var dataMgr = GameMgr.GetIns().GetDataMgr();
        Assert.Equal(DataMgr.BattleType.Story, dataMgr.m_BattleType);
        Assert.Equal((11, 20, 5), (dataMgr.PlayerCharaId, dataMgr.EnemyCharaId, dataMgr.StoryEnemyAiId));
        Assert.Equal(11, info.ChapterCharaId);
    }
}
