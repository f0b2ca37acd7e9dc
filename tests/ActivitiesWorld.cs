using System.Collections.Generic;
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The event screens' world: the server stand-in, network, UI and game managers.</summary>
public abstract class ActivitiesWorld : TestWorld
{
    protected readonly GameServerStandIn server = new GameServerStandIn();
    protected readonly UIManager ui;

    protected ActivitiesWorld()
    {
        CustomPreference.SetApplicationServerURL(server.Url);
        new GameObject("BootSystem").AddComponent<BootSystem>();
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        ui = BuildGameManagers();
    }

    /// <summary>Opens the home screen (the shipped mypage/index) and taps its banner whose click value is click.</summary>
    protected void TapHomeBanner(string click)
    {
        ui.ChangeViewScene(UIManager.ViewScene.MyPage);
        var menu = (MyPageMenu)ui.GetUiBaseOfCurrentScene();
        System.Func<NtMyPageBannerItem> banner = () => menu.BannerListWrap.ntBannerList.GetComponentsInChildren<NtMyPageBannerItem>()
            .SingleOrDefault(b => b.name == Data.Load.data._myPageBannerList.FindIndex(i => i.Click == click).ToString());
        Assert.True(Engine.RunUntil(() => AtHome() && menu.IsSetupComplete && banner() != null, 300));
        banner().gameObject.SendMessage("OnClick");
    }

    /// <summary>The open dialog whose content holds T.</summary>
    protected static DialogBase DialogOf<T>() where T : Component
    {
        return Object.FindObjectsOfType<DialogBase>().Single(d => d.ContentObj != null && d.ContentObj.GetComponent<T>() != null);
    }

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    protected static string Reply(string data)
    {
        return "{\"data_headers\":{\"result_code\":1},\"data\":" + data + "}";
    }
}
