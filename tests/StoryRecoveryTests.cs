using LitJson;
using Wizard;
using Wizard.Story;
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
}
