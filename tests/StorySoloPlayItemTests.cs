using GameServer;
using UnityEngine;
using Wizard;
using Wizard.Story;
using Xunit;

/// <summary>The home screen's solo play item: its story card leads to the main story.</summary>
public class StorySoloPlayItemTests : TestWorld
{
    static GameObject BuildSoloPlayMyPage()
    {
        var root = MyPageTests.BuildMyPagePrefab();
        var item = new GameObject("SoroPlay").AddComponent<MyPageItemSoroPlay>();
        item.transform.SetParent(root.transform, false);
        var panels = new MyPageCardPanel[3];
        for (int i = 0; i < 3; i++)
        {
            var go = new GameObject("Panel" + i);
            go.transform.SetParent(item.transform, false);
            go.AddComponent<UIButton>();
            panels[i] = i == 0 ? go.AddComponent<StoryCardPanel>() : go.AddComponent<MyPageCardPanel>();
        }
        MyPageTests.Set(item, "_cardPanelList", panels);
        MyPageTests.Set(item, "_storyCardPanel", panels[0]);
        MyPageTests.Set(item, "_practiceCardPanel", panels[1]);
        MyPageTests.Set(item, "_questCardPanel", panels[2]);
        root.GetComponent<MyPageMenu>().MenuItems = new MyPageItem[] { item };
        return root;
    }

    [Fact]
    public void StoryCardOpensTheMainStoryWithNoQuestPanel()
    {
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.SoroPlay);
        using (var server = new GameServerStandIn())
        {
            var menu = MyPageTests.OpenMyPage(server, BuildSoloPlayMyPage);
            var item = (MyPageItemSoroPlay)menu.MenuItems[0];
            Assert.False(item.CardPanelList[2].gameObject.activeSelf);
            Assert.Equal(new Vector3(-203, 0, 0), item.CardPanelList[0].transform.localPosition);

            Engine.RunFrames(60);
            var storyButton = (UIButton)typeof(MyPageItemSoroPlay).GetField("_storyButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(item);
            EventDelegate.Execute(storyButton.onClick);

            Assert.Equal(StoryType.MainStory, Data.SelectedStoryInfo.StoryType);
            Assert.Equal(UIManager.ViewScene.StorySelectPage, UIManager.GetInstance().GetCurrentScene());
        }
    }
}
