/*
 * Boots the game to the home screen against a test server, taps the returning-player banner and
 * drives the opened screen through the frame loop. A tap on a day re-centres the day list and
 * swaps the reward title and mission list, and the close button leads back home. The server is
 * created in a using block, so it is disposed when the test ends, even after a failed assertion.
 */
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The returning player screen, from the home screen's banner after the program's start.</summary>
public class ActivitiesBackFlowTests : TestWorld
{
    [Fact]
    public void BackFlowShowsTheDayTappedAndItsCloseButtonLeadsHome()
    {
        using (var server = new GameServerStandIn())
        {
            Assert.True(BootToHome(server));
            var ui = UIManager.GetInstance();
            var banners = MyPageMenu.Instance.BannerListWrap.ntBannerList;
            // Banner items are named by their index in the banner list, so the name to look for is
            // that index as text. With no such banner, FindIndex yields -1 and the wait below
            // fails.
            string backFlow = Data.Load.data._myPageBannerList.FindIndex(b => b.Click == "back_flow").ToString();
            Assert.True(Engine.RunUntil(() => banners.GetComponentsInChildren<NtMyPageBannerItem>().Any(b => b.name == backFlow), 300));
            banners.GetComponentsInChildren<NtMyPageBannerItem>().Single(b => b.name == backFlow).gameObject.SendMessage("OnClick");
            Assert.True(Engine.RunUntil(() => ui.IsCurrentScene(UIManager.ViewScene.NtBackFlowActivity) && ui.IsReadyViewScene, 60));
            var screen = (NtBackFlowActivity)ui.GetUiBaseOfCurrentScene();
            Engine.RunFrames(1);

            // It opens on the day reached, day 2; a tap on day 1 centres and shows that day.
            var days = screen.DayBtnContent.GetComponentsInChildren<NtBackFlowDayItem>();
            Assert.Equal("Day 2", screen.RewardDes.text);
            days[0].gameObject.SendMessage("OnClick");
            Assert.Same(days[0].gameObject, screen.DayBtnContent.GetComponent<UICenterOnChild>().centeredObject);
            Assert.Equal(new[] { true, false }, days.Select(d => d.SelectFlag.activeSelf));
            Assert.Equal("Day 1", screen.RewardDes.text);
            Assert.Equal("Play once", screen.MissionContent.GetComponentsInChildren<NtBackFlowMissionItem>().Single().Des.text);

            screen.transform.Find("CloseBtn").gameObject.SendMessage("OnClick");
            Assert.True(Engine.RunUntil(AtHome, 300));
        }
    }
}
