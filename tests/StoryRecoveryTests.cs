using LitJson;
using Wizard;
using Wizard.Story;
using Wizard.Battle.Recovery;
using Wizard.BattleMgr;
using Wizard.Title;
using UnityEngine;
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

    [Fact]
    public void TitleStepRebuildsTheStoryOfASavedStoryBattle()
    {
        var info = SelectSection(UIManager.ViewScene.AreaSelect);
        info.SetChapterChara(11);
        info.SetChapter(new StoryChapterData(JsonMapper.ToObject(Chapter(2, 0, Battle))), null);
        info.SetOtherInfo(2, null);
        var setup = new SetupConditionInfo { StoryRecoveryData = new StoryRecoveryData(info) };
        Data.SelectedStoryInfo = null;
        Data.StorySection.DataList.Clear();
        Server.Put("story/section", "{\"data_headers\":{\"result_code\":1},\"data\":{\"section_list\":[{\"story_section_id\":7,\"name\":\"S\",\"is_leader_select\":false}]}}");
        PutStoryInfo(Chapter(1, 2), Chapter(2, 0, Battle));

        var step = new StoryRecovery(UIManager.GetInstance(), new BattleRecovery { SingleBattleRecoveryContentsCreator = new RecoverySingleBattleMgrContentsCreator(DataMgr.BattleType.Story, setup) });
        step.Start();

        Assert.True(Engine.RunUntil(() => step.IsFinished, 300));
        Assert.Equal((7, 2, (int?)11), (Data.SelectedStoryInfo.SectionId, Data.SelectedStoryInfo.ChapterId, Data.SelectedStoryInfo.ChapterCharaId));
        var dataMgr = GameMgr.GetIns().GetDataMgr();
        Assert.Equal((DataMgr.BattleType.Story, 20, 5), (dataMgr.m_BattleType, dataMgr.EnemyCharaId, dataMgr.StoryEnemyAiId));
        Assert.Equal(new[] { "story/section", "story/info" }, Server.Received.Select(r => r.Key).ToArray());
    }
}
