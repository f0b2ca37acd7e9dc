using GameServer;
using UnityEngine;
using Wizard;
using Wizard.Story;
using Xunit;

/// <summary>The home screen's solo play item: its story card leads to the main story.</summary>
public class StorySoloPlayItemTests : TestWorld
{
    [Fact]
    public void StoryCardOpensTheMainStoryWithNoQuestPanel()
    {
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.SoroPlay);
        using (var server = new GameServerStandIn())
        {
            var menu = MyPageTests.OpenMyPage(server, (int)MyPageMenu.MenuIndex.SoloPlay);
            var item = (MyPageItemSoroPlay)menu.MenuItems[(int)MyPageMenu.MenuIndex.SoloPlay];
            // The third card panel is hidden and the first sits at x -203, the layout the test
            // name ties to having no quest panel.
            Assert.False(item.CardPanelList[2].gameObject.activeSelf);
            Assert.Equal(new Vector3(-203, 0, 0), item.CardPanelList[0].transform.localPosition);

            // Sixty frames pass before the private story button is read by reflection and its
            // delegates run.
            Engine.RunFrames(60);
            var storyButton = (UIButton)typeof(MyPageItemSoroPlay).GetField("_storyButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(item);
            EventDelegate.Execute(storyButton.onClick);

            Assert.Equal(StoryType.MainStory, Data.SelectedStoryInfo.StoryType);
            Assert.Equal(UIManager.ViewScene.StorySelectPage, UIManager.GetInstance().GetCurrentScene());
        }
    }
}
