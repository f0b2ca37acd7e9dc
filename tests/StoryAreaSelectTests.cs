using System.Linq;
using LitJson;
using UnityEngine;
using Wizard;
using Wizard.Story;
using Xunit;

public class StoryAreaSelectTests : StoryWorld
{
    [Fact]
    public void AreaMapListsReleasedChaptersAndPlaysTheNewChapterUnlock()
    {
        var info = SelectSection(UIManager.ViewScene.AreaSelect);
        // Back from chapter 1, when one chapter was released; now chapter 2 is released too.
        info.SetChapter(new StoryChapterData(JsonMapper.ToObject(Chapter(1, 0))), null);
        // One chapter was released before, with no replay index; since the reply now releases two,
        // the map treats chapter 2 as new.
        info.SetOtherInfo(1, null);
        PutStoryInfo(Chapter(1, 1), Chapter(2, 0), Chapter(3, 0, ",\"is_released\":false"));

        var ui = Open<AreaSelectUI>(UIManager.ViewScene.AreaSelect);
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsReadyViewScene, 300));

        var buttons = ui.GetComponentsInChildren<ChapterSelectButton>().Where(x => x.name.StartsWith("chapterlist_")).ToList();
        Assert.Equal(new[] { 1, 2 }, buttons.Select(x => x.ChapterData.ChapterId));
        Assert.Equal("1st Dawn", buttons[0].GetComponentsInChildren<UILabel>(true).First().text);
        // By the time the view is ready, the map has cleared the chapter it was handed back from.
        Assert.Null(info.ChapterData);

        // Lets the clear effect and the focus move on the new chapter run to their end.
        Engine.RunFrames(300);
        // The first-clear effect played on chapter 1's clear label, then the map focused the new chapter.
        var clearEffect = buttons[0].ClearLabelTransform.GetComponentsInChildren<Transform>(true).Single(x => x.name == "cmn_ui_clear_1");
        Assert.True(clearEffect.gameObject.activeSelf);
        Assert.Equal(2, AreaSelectUI.selectChapterId);
        Assert.Equal(Se.TYPE.SYS_MAP_NEW_AREA_RELEASE, GameMgr.GetIns().GetSoundMgr().LastSe);
    }
}
