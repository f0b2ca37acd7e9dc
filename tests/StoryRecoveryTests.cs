using LitJson;
using Wizard;
using Wizard.Story;
using Wizard.Battle.Recovery;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class StoryRecoveryTests : StoryWorld
{
    [Fact]
    public void RecoveryDataKeepsTheSelectedStoryThroughJson()
    {
        var info = SelectSection(UIManager.ViewScene.AreaSelect);
        info.SetChapterChara(12);
        info.SetChapter(new StoryChapterData(JsonMapper.ToObject(Chapter(2, 0))), null);
        info.Option.IsPlayVoice = true;
        info.SetOtherInfo(2, 1);

        var json = JsonMapper.ToObject(new StoryRecoveryData(info).ToJsonData().ToJson());
        var restored = new StoryRecoveryData(json);

        Assert.Equal((StoryType.MainStory, 7, (int?)null, 12, 2), (restored.StoryType, restored.SectionId, restored.SectionCharaId, restored.ChapterCharaId, restored.ChapterId));
        Assert.Equal(((int?)null, true, 2, (int?)1), (restored.SubChapterId, restored.IsPlayVoice, restored.ReleasedChapterNum, restored.ReplayChapterIndex));
    }

    [Fact]
    public void RecoveryDataNeedsTheChapterLeader()
    {
        var info = SelectSection(UIManager.ViewScene.AreaSelect);
        info.SetChapter(new StoryChapterData(JsonMapper.ToObject(Chapter(2, 0))), null);
        info.SetOtherInfo(2, null);

        Assert.Throws<System.InvalidOperationException>(() => new StoryRecoveryData(info));
    }

    // The cards of the player's deck at the battle's start.
    static List<int> PlayerDeck() => BattleManagerBase.GetIns().BattlePlayer.DeckCardList.Concat(BattleManagerBase.GetIns().BattlePlayer.HandCardList).Select(c => c.CardId).OrderBy(x => x).ToList();

    // A story battle in progress, reached from the home screen, keeps its record: after a restart with
    // the saved files kept, the title's story recovery step rebuilds the story and the battle is played
    // again with the deck chosen at story/start; its end removes the record and the story goes on.
    [Fact]
    public void StoryBattleInProgressIsRecoveredByTheTitleAfterARestart()
    {
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.SoroPlay);
        Assert.True(BootToHome());
        EventDelegate.Execute(CompetitionTests.Get<UIButton>(TapFooter(MyPageMenu.MenuIndex.SoloPlay), "_storyButton").onClick);
        var battle = PlayFromTheStoryPage(out _);
        var chosen = PlayerDeck();
        // story/get_deck_list's deck, not class 1's AI deck.
        Assert.Equal(Enumerable.Repeat(100011020, 20).Concat(Enumerable.Repeat(100011030, 20)), chosen);
        Assert.True(RecoveryRecordManagerBase.IsExistsSingleRecoveryFile());
        Assert.False(Data.StoryInfo.IsStoryBattleDone);

        // The program stops and starts again from its boot: what it kept in memory is gone.
        Engine.Reset();
        Data.SelectedStoryInfo = null;
        Data.StorySection.DataList.Clear();
        Data.StoryInfo.ChapterDataList.Clear();
        GameScenes.Register();
        TitleStepsTests.BootToTitle(Server);
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance() != null && UIManager.GetInstance().GetUiBaseOfCurrentScene() is BattleControl again && again != battle, 3000));
        Assert.Contains("\"is_recovery\":true", Server.Received.Last(r => r.Key == "story/section").Value);
        Assert.Equal((2, 1, (int?)1), (Data.SelectedStoryInfo.SectionId, Data.SelectedStoryInfo.ChapterId, Data.SelectedStoryInfo.ChapterCharaId));
        var dataMgr = GameMgr.GetIns().GetDataMgr();
        Assert.Equal((DataMgr.BattleType.Story, 2, 1), (dataMgr.m_BattleType, dataMgr.EnemyCharaId, dataMgr.StoryEnemyAiId));
        Assert.True(Data.StoryInfo.IsStoryBattleDone);
        Assert.Equal(chosen, PlayerDeck());

        battle = (BattleControl)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        Assert.True(PlayToTheEnd(battle));
        Assert.False(RecoveryRecordManagerBase.IsExistsSingleRecoveryFile());
    }
}
