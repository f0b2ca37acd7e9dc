/*
 * Boots the program against a test server and follows the footer through scene changes. It is
 * hidden on the title, shown at home, hidden on the returning player screen, and shown again after
 * that screen's close button leads home, where the footer's shop button opens the gacha scene.
 */
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The footer menu follows each view scene opened: hidden where the view says so, back on the home screen.</summary>
public class HomeFooterTests : TestWorld
{
    [Fact]
    public void TheFooterHiddenByTheTitleAndTheReturningPlayerScreenComesBackHomeWhereItsShopButtonWorks()
    {
        using (var server = new GameServerStandIn())
        {
            CustomPreference.SetApplicationServerURL(server.Url);
            BuildBootScene();
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance() != null && UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Title), 300));
            var ui = UIManager.GetInstance();
            var footer = ui._Footer.gameObject;
            Assert.False(footer.activeSelf);
            Assert.True(Engine.RunUntil(AtHome, 3000));
            Assert.True(footer.activeSelf);

            // The returning player screen hides it; its close button leads home, where it shows again.
            var banners = MyPageMenu.Instance.BannerListWrap.ntBannerList;
            // Banner items are named by their index in the loaded banner list. The back_flow
            // banner's index, as a string, finds its item once the list has built it.
            string backFlow = Data.Load.data._myPageBannerList.FindIndex(b => b.Click == "back_flow").ToString();
            Assert.True(Engine.RunUntil(() => banners.GetComponentsInChildren<NtMyPageBannerItem>().Any(b => b.name == backFlow), 300));
            banners.GetComponentsInChildren<NtMyPageBannerItem>().Single(b => b.name == backFlow).gameObject.SendMessage("OnClick");
            // The footer check and the close button lookup wait until the scene is ready, not only
            // current.
            Assert.True(Engine.RunUntil(() => ui.IsCurrentScene(UIManager.ViewScene.NtBackFlowActivity) && ui.IsReadyViewScene, 60));
            Assert.False(footer.activeSelf);
            ui.GetUiBaseOfCurrentScene().transform.Find("CloseBtn").gameObject.SendMessage("OnClick");
            Assert.True(Engine.RunUntil(AtHome, 300));
            Assert.True(footer.activeSelf);

            ui._Footer._underButtons[(int)MyPageMenu.MenuIndex.Shop].gameObject.SendMessage("OnClick");
            Assert.Equal(UIManager.ViewScene.Gacha, ui.GetCurrentScene());
        }
    }
}
