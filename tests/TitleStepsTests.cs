using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Wizard;
using Wizard.Title;
using Xunit;

public class TitleStepsTests : TestWorld
{
    /// <summary>
    /// A native function from the windowsProject library, called first in BootToTitle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("windowsProject")] static extern void StandIn_Reset();

    /// <summary>The boot, changing to the game scene, whose UI manager opens the title.</summary>
    internal static void BootToTitle(GameServerStandIn server)
    {
        StandIn_Reset();
        CustomPreference.SetApplicationServerURL(server.Url);
        // With ret, pos and wait_time all 0, the queue step is expected to let the player straight
        // through.
        server.Put("queue", "{\"data_headers\":{\"result_code\":1},\"data\":{\"ret\":0,\"pos\":0,\"wait_time\":0}}");
        server.Put("rank_battle/add_client_log", "{\"data_headers\":{\"result_code\":1},\"data\":{}}");
        // BootScene is set before BuildBootScene so the boot changes to the game scene.
        BootApp.BootScene = "_Game";
        BuildBootScene();
    }

    static string LoadReply(int deleteStatus)
    {
        // deleteStatus is inserted as a bare number, so a cast enum value gives its underlying
        // integer.
        return "{\"data_headers\":{\"result_code\":1},\"data\":{\"user_tutorial\":{\"tutorial_step\":100},"
            + "\"user_info\":{\"name\":\"P\"},\"account_delete_status\":" + deleteStatus + ",\"delete_limit_date\":\"5/1\"}}";
    }

    [Fact]
    public void TitleRunsEveryStepInOrderThenOpensMyPage()
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("load/index", LoadReply(0));
            BootToTitle(server);
            // The test waits until the setup is running before it holds on to it, because TitleUI
            // is null until then.
            Assert.True(Engine.RunUntil(() => Toolbox.TitleUI != null && Toolbox.TitleUI.m_gameSetup.IsRunning, 600));
            var setup = Toolbox.TitleUI.m_gameSetup;
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.MyPage, 600));

            Assert.True(setup.IsFinished);
            // When My Page opens, the last proc is VideoHostingTitleProc and the setup is
            // finished.
            Assert.IsType<VideoHostingTitleProc>(setup.CurrentProc);
            Assert.Equal("P", PlayerStaticData.UserName);
            var paths = server.Received.Select(r => r.Key).ToList();
            // The queue request comes before load/index in the received order.
            Assert.True(paths.IndexOf("queue") < paths.IndexOf("load/index"));
        }
    }

    // A reserved deletion's dialog left without deleting (its cancel button, or its close button
    // where the only button deletes) stops the steps at the title and keeps the player's data.
    [Theory]
    [InlineData(LoadTask.AccountDeleteStatus.CAN_RESET_RESERVE, false)]
    [InlineData(LoadTask.AccountDeleteStatus.CAN_NOT_RESET_RESERVE, true)]
    public void ReservedDeletionLeftByThePlayerStopsTheStepsAndKeepsTheData(LoadTask.AccountDeleteStatus status, bool byClose)
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("load/index", LoadReply((int)status));
            CustomPreference.SetApplicationServerURL(server.Url);
            // As in the name test, only the URL is set before the boot scene is built, and the
            // wait is 3000.
            BuildBootScene();
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<DialogBase>() != null, 3000));
            var setup = Toolbox.TitleUI.m_gameSetup;
            // The deletion dialog belongs to the UserInfoRequest step.
            Assert.IsType<UserInfoRequest>(setup.CurrentProc);
            // The viewer id is kept so the test can later show that leaving the dialog did not
            // reset the account.
            long viewerId = Certification.ViewerId;
            Assert.NotEqual(0, viewerId);

            var dialog = Object.FindObjectOfType<DialogBase>();
            (byClose ? dialog.closeButton : dialog.button2).gameObject.SendMessage("OnClick");
            // The 3 frames let the click's handlers run.
            Engine.RunFrames(3);

            // Canceled, neither running nor finished, and still on the Title scene.
            Assert.True(setup.CurrentProc.IsCanceled);
            Assert.False(setup.IsRunning);
            Assert.False(setup.IsFinished);
            Assert.Equal(UIManager.ViewScene.Title, UIManager.GetInstance().GetCurrentScene());
            Assert.Equal(viewerId, Certification.ViewerId);
        }
    }

    // The deletion's cancel refused by the server shows its error, which leads back to the title.
    [Fact]
    public void ReservedDeletionWhoseCancelIsRefusedShowsTheError()
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("load/index", LoadReply((int)LoadTask.AccountDeleteStatus.CAN_RESET_RESERVE));
            // Code 201 refuses the cancel of the deletion.
            server.Put("account_delete_reservation/cancel", "{\"data_headers\":{\"result_code\":201},\"data\":{}}");
            BootToTitle(server);
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<DialogBase>() != null, 3000));

            // Here the first button sends the cancel request.
            Object.FindObjectOfType<DialogBase>().ClickButton(0);
            // Any dialog with the BackToTitleBtn layout counts; the error may be shown over the
            // first dialog.
            Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<DialogBase>().Any(d => d.Layout == DialogBase.ButtonLayout.BackToTitleBtn), 600));
            Assert.Contains("account_delete_reservation/cancel", server.Received.Select(r => r.Key));
        }
    }

    [Theory]
    [InlineData(5607, "ErrorHeader_0001", "MyPage_0097")]
    [InlineData(12, "ErrorHeader_0012", "Error_0012")]
    public void RefusedLoadShowsOneDialog(int code, string title, string text)
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("load/index", "{\"data_headers\":{\"result_code\":" + code + "},\"data\":{}}");
            BootToTitle(server);
            // After the first dialog appears, 3 more frames pass, so Single fails if a second
            // dialog follows.
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<DialogBase>() != null, 600));
            Engine.RunFrames(3);

            // 5607 gives ErrorHeader_0001 with MyPage_0097; 12 gives ErrorHeader_0012 with
            // Error_0012.
            Assert.Equal(title, Object.FindObjectsOfType<DialogBase>().Single().Title);
            Assert.Equal(text, Object.FindObjectsOfType<DialogBase>().Single().Text);
            // The step stays at UserInfoRequest.
            Assert.IsType<UserInfoRequest>(Toolbox.TitleUI.m_gameSetup.CurrentProc);
        }
    }

    [Fact]
    public void RefusedLoadGoesBackToTheTitleWhichAsksAgain()
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("load/index", "{\"data_headers\":{\"result_code\":201},\"data\":{}}");
            BootToTitle(server);
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<DialogBase>() != null, 600));
            // Code 201 gives a dialog whose layout is BackToTitleBtn.
            Assert.Equal(DialogBase.ButtonLayout.BackToTitleBtn, Object.FindObjectOfType<DialogBase>().Layout);

            // The reply is switched before the click so that the second load succeeds.
            server.Put("load/index", LoadReply(0));
            Object.FindObjectOfType<DialogBase>().ClickButton(0);

            Assert.True(Engine.RunUntil(AtHome, 1200));
            // Two loads: the refused one and the one after returning to the title.
            Assert.Equal(2, server.Received.Count(r => r.Key == "load/index"));
        }
    }

    // A returning player's login that ends before the sign-up (the channel check refused, or the PC
    // login flag off) leaves the title to a tap, which signs in again; taps while that sign-in goes
    // on start nothing more.
    [Theory]
    [InlineData("{\"data_headers\":{\"result_code\":201},\"data\":{}}", "Error_0201")]
    [InlineData("{\"data_headers\":{\"result_code\":1},\"data\":{\"open_flag_list\":[]}}", "Nt_Title_005")]
    public void LoginEndedBeforeTheSignUpLeavesTheTitleToATap(string check, string text)
    {
        using (var server = new GameServerStandIn())
        {
            // The first case is a refusal with 201; the second is a success with an empty
            // open_flag_list.
            server.Put("check/click_game", check);
            CustomPreference.SetApplicationServerURL(server.Url);
            BuildBootScene();
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<DialogBase>() != null, 3000));
            Assert.Equal(text, Object.FindObjectOfType<DialogBase>().Text);
            // No sign-up is sent while the login has ended early.
            Assert.DoesNotContain(server.Received, r => r.Key == "sdk/sign_up");

            // The reply ShippedReply gives for this path is put back so the next check passes.
            server.Put("check/click_game", ShippedReply("check/click_game"));
            Object.FindObjectOfType<DialogBase>().ClickButton(0);
            // The test taps once per frame for as long as TitleUI exists, at most 600 times.
            for (int i = 0; i < 600 && Toolbox.TitleUI != null; i++) {
                Toolbox.TitleUI.transform.Find("TapArea").SendMessage("OnClick");
                Engine.RunFrames(1);
            }

            Assert.True(Engine.RunUntil(AtHome, 600));
            Assert.Equal("Player", PlayerStaticData.UserName);
            // Two checks but a single sign-up: the taps started only one new sign-in.
            Assert.Equal(2, server.Received.Count(r => r.Key == "check/click_game"));
            // The sign-up came only from the taps, after the check passed.
            Assert.Single(server.Received, r => r.Key == "sdk/sign_up");
        }
    }

    // A server that does not answer: the shared dialog sends the request again, or goes back to the title (which asks again, from the SDK login's channel check).
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void LostConnectionOffersRetryOrBackToTitle(int button)
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("load/index", LoadReply(0));
            BootToTitle(server);
            // Binding a listener to port 0 takes a free loopback port, and stopping it leaves that
            // port with nothing listening, so requests there fail to connect.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            CustomPreference.SetApplicationServerURL("http://localhost:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/");
            probe.Stop();
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<DialogBase>() != null, 600));
            var dialog = Object.FindObjectOfType<DialogBase>();
            // The dialog text comes first, then the button texts: Battle_0300, Battle_0301,
            // System_0006.
            Assert.Equal(new[] { "Battle_0300", "Battle_0301", "System_0006" }, new[] { dialog.Text }.Concat(dialog.ButtonTexts));
            Assert.DoesNotContain(server.Received, r => r.Key == "check/click_game");

            CustomPreference.SetApplicationServerURL(server.Url);
            dialog.ClickButton(button);

            Assert.True(Engine.RunUntil(AtHome, 1200));
            // Only button 1, back to the title, loads the _Splash scene.
            Assert.Equal(button == 1, Loaded("_Splash"));
            // Either way the SDK login's channel check runs again (it never answered), and the sign-up carries its UID.
            Assert.Contains(server.Received, r => r.Key == "check/click_game");
            // The UID starts with "pc_" and is carried in the last sign-up's body.
            Assert.StartsWith("pc_", UnisdkMgr.GetInstance().UID);
            Assert.Contains(UnisdkMgr.GetInstance().UID, server.Received.Last(r => r.Key == "sdk/sign_up").Value);
        }
    }
}
