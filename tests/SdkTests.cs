/*
 * Drives the UnisdkMgr singleton, EnvSDK review, AppRater, the PaymentImpl UI and the SDK
 * extension callback against a GameServerStandIn, which answers each API with the body given to
 * Put and records every request in Received. The constructor resets the native library, the NtDRPF
 * report list and EnvSDKHelper, points the application server URL at the server, then builds the
 * boot and network objects and the game managers. LogIn is the shared path for most tests: Init, a
 * wait for the INIT status, then Login and a wait for LoginDoneCallback. Tests then check
 * gameStatus, request keys, dialog texts, opened URLs and saved data.
 */
using System.Linq;
using System.Runtime.InteropServices;
using Cute;
using GameServer;
using NtUniSdk;
using NtUniSdk.Unity3d;
using UnityEngine;
using Xunit;
using Zenvalor;

/// <summary>The platform SDK wrapper, its channel handlers, content review, rating and purchase interface.</summary>
public class SdkTests : TestWorld
{
    /// <summary>
    /// Native export, called first in the constructor so that no SDK object is built before the
    /// library's state is reset.
    /// </summary>
    [DllImport("windowsProject")] static extern void StandIn_Reset();

    /// <summary>
    /// A success header with an empty data object; the channel check test answers with it, so none
    /// of the login features are switched on.
    /// </summary>
    const string Ok = "{\"data_headers\":{\"result_code\":1},\"data\":{}}";

    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own server, and
    /// Dispose shuts that server down.
    /// </summary>
    readonly GameServerStandIn server = new GameServerStandIn();

    public SdkTests()
    {
        StandIn_Reset();
        NtDRPF.Reports.Clear();
        EnvSDKHelper.Reset();
        // Set before NetworkManager and BootNetwork are created, so their requests go to
        // server.Url.
        CustomPreference.SetApplicationServerURL(server.Url);
        new GameObject("BootSystem").AddComponent<BootSystem>();
        var network = new GameObject("NetworkManager");
        network.AddComponent<NetworkManager>();
        network.AddComponent<BootNetwork>();
        BuildGameManagers();
        // One frame lets the new components run their start-up hooks before a test acts.
        Engine.RunFrames(1);
    }

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    /// <summary>Inits the SDK as BootApp does and logs in as the title does; the channel check's reply switches the features on.</summary>
    static UnisdkMgr LogIn()
    {
        var sdk = UnisdkMgr.GetInstance();
        sdk.Init();
        // RunUntil returns false once its frame limit passes, so a status that never reaches INIT
        // fails here and not in a later step.
        Assert.True(Engine.RunUntil(() => sdk.gameStatus == UnisdkMgr.GameStatus.INIT, 10));
        bool done = false;
        // Set before Login so that a callback fired during the login is not missed.
        sdk.LoginDoneCallback = () => done = true;
        sdk.Login();
        Assert.True(Engine.RunUntil(() => done, 300));
        return sdk;
    }

    [Fact]
    public void InitAndLoginGoThroughTheSdkAndTheServerChannelCheck()
    {
        var sdk = LogIn();

        Assert.Equal(UnisdkMgr.GameStatus.LOGIN, sdk.gameStatus);
        Assert.Equal(SdkU3d.getPropStr("UID"), sdk.UID);
        Assert.Equal("netease", sdk.Login_channel);
        Assert.Contains(ApiType.ApiList[ApiType.Type.ChannelFunction], server.Received.Select(r => r.Key));
    }

    [Fact]
    public void ChannelCheckWithoutTheLoginFlagStopsTheLogin()
    {
        server.Put(ApiType.ApiList[ApiType.Type.ChannelFunction], Ok);
        var sdk = UnisdkMgr.GetInstance();
        sdk.Init();
        Assert.True(Engine.RunUntil(() => sdk.gameStatus == UnisdkMgr.GameStatus.INIT, 10));

        sdk.Login();
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<DialogBase>() != null, 300));

        Assert.Equal("Nt_Title_005", Object.FindObjectOfType<DialogBase>().Text);
        Assert.Equal(UnisdkMgr.GameStatus.INIT, sdk.gameStatus);
    }

    [Fact]
    public void LogoutInsideTheGameForgetsTheAccountAndResets()
    {
        var sdk = LogIn();
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage);

        SdkU3d.ntLogout();
        // The UID going to an empty string is the sign that the logout has been handled; the
        // status and login checks come after it.
        Assert.True(Engine.RunUntil(() => sdk.UID == "", 10));

        Assert.Equal(UnisdkMgr.GameStatus.INIT, sdk.gameStatus);
        Assert.False(SdkU3d.hasLogin());
        Assert.True(Engine.RunUntil(() => Loaded("_Splash"), 100));
    }

    [Fact]
    public void ChannelHandlerIsFoundByTheAppChannelName()
    {
        SdkU3d.setPropStr("app_channel", "yykj");
        SdkU3d.setPropStr("N_SDK_CHANNEL", "yh_1");
        SdkU3d.setPropStr("N_SDK_UID", "u9");

        // For app_channel "yykj", the channel and uid props come back in that order; under
        // "netease" the array is empty.
        Assert.Equal(new[] { "yh_1", "u9" }, UnisdkMgr.GetInstance().GetExLoginParam());
        SdkU3d.setPropStr("app_channel", "netease");
        Assert.Empty(UnisdkMgr.GetInstance().GetExLoginParam());
    }

    [Fact]
    public void ReviewBansAndFiltersAsTheCodeSays()
    {
        // Code 201 for "bad" and 202 for "worse". A nickname with 201 is refused, and chat with
        // 201 passes unless the last argument is false. Chat with 202 is refused either way, and
        // each hit is reported as "Shield type code text", while "fine chat" adds no report.
        EnvSDKHelper.SetWordCode("bad", 201);
        EnvSDKHelper.SetWordCode("worse", 202);

        Assert.False(EnvSDK.instance.ReviewNickname("bad name", null, 8));
        Assert.True(EnvSDK.instance.ReviewWords("0", "0", 16, "bad chat", null));
        Assert.False(EnvSDK.instance.ReviewWords("0", "0", 16, "bad chat", null, false));
        Assert.False(EnvSDK.instance.ReviewWords("0", "0", 16, "worse chat", null));
        Assert.True(EnvSDK.instance.ReviewWords("0", "0", 16, "fine chat", null, false));
        Assert.Equal(new[] { "Shield 8 201 bad name", "Shield 16 201 bad chat", "Shield 16 202 worse chat" }, NtDRPF.Reports);
    }

    [Fact]
    public void AppRaterAsksAgainOnlyAfterTheSavedExpiry()
    {
        // Set before LogIn so the SDK and the rater are built for an iPhone player.
        Application.platform = RuntimePlatform.IPhonePlayer;
        var sdk = LogIn();
        // The sign-up, as the title sends it, gives the viewer id the rater needs.
        bool signedUp = false;
        sdk.SignUpLogin(() => signedUp = true);
        Assert.True(Engine.RunUntil(() => signedUp, 300));
        Wizard.PlayerStaticData.UserRankList[Wizard.Format.Rotation] = new Wizard.PlayerStaticData.UserRankData { Rank = 5 };
        // Built again so the rater is made with the rank set above.
        BuildGameManagers();
        var rater = GameMgr.GetIns().GetAppRater();

        rater.CallRater();
        Assert.Equal("Nt_System_001", Application.LastOpenedURL);
        GameObject.Find("UIManager").SendMessage("OnRatePluginBtnClick", "1");
        // Clears LastOpenedURL so the empty check below shows that the second CallRater opened
        // nothing.
        Application.OpenURL("");
        rater.CallRater();

        Assert.Equal("", Application.LastOpenedURL);
        long expiry = long.Parse(Toolbox.SavedataManager.GetString(AppRater.key_rate_time_flag, ""));
        // 7 * 24 * 60 * 60 is 604800 seconds; the 5-second slack allows for time passing between
        // the save and this read.
        Assert.InRange(expiry - TimeUtil.GetTimeStamp(true), 7 * 24 * 60 * 60 - 5, 7 * 24 * 60 * 60);
    }

    [Fact]
    public void PurchaseConfirmSendsShortPointsToThePointShop()
    {
        PaymentImpl.GetInstance().UI.PurchaseConfirm("crystal_60", "Crystal", 500, 300);
        var dialog = Object.FindObjectOfType<DialogBase>();

        Assert.Equal("Shop_0111", dialog.Text);
        dialog.ClickButton(0);
        Assert.Equal("https://point.dmm.com/choice/pay", Application.LastOpenedURL);
    }

    [Fact]
    public void NearbyPlayersAreAskedForByRoleId()
    {
        server.Put("zenvalor_location/player_info", "{\"data_headers\":{\"result_code\":1},\"data\":{\"player_info_list\":[]}}");
        string nearby = "{\"methodId\":\"getNearby\",\"results\":[{\"user\":{\"uid\":\"u1\",\"udid\":\"d1\",\"roleid\":\"777\"},"
            + "\"location\":{\"lat\":\"1.5\",\"log\":\"2.5\"},\"distance\":\"30\"}]}";

        // The callback is called directly with a getNearby result; the player_info request must
        // carry the roleid "777".
        UnisdkMgr.GetInstance().GetComponent<SdkU3dCallbackMessage>().MySdkMsgCallback(0, "OnExtendFuncCall", nearby);
        Assert.True(Engine.RunUntil(() => server.Received.Count > 0, 100));

        Assert.Equal("zenvalor_location/player_info", server.Received[0].Key);
        Assert.Contains("\"777\"", server.Received[0].Value);
    }
}
