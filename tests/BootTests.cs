/*
 * Boots the program and follows how far it gets. With a game server object, the boot passes
 * through the splash and game scenes to the home screen, and the server's received requests show
 * the sign-in order. Without a server, it reaches only the splash and does not quit. A set
 * BootApp.BootScene loads in place of the splash. HostProgram.Main refuses to start while another
 * thread holds the single-instance mutex.
 */
using System.IO;
using System.Threading;
using Cute;
using UnityEngine;
using Xunit;

public class BootTests : TestWorld
{
    [Fact]
    public void BootGoesThroughTheSplashAndTheTitleStepsToTheHomeScreen()
    {
        using (var server = new GameServer.GameServerStandIn())
        {
            CustomPreference.SetApplicationServerURL(server.Url);
            BuildBootScene();

            Assert.True(Engine.RunUntil(AtHome, 3000));
            Assert.Equal(new[] { "_Splash", "_Game" }, UnityEngine.SceneManagement.SceneManager.LoadedSceneNames);
            Assert.True(Toolbox.TitleUI == null);
            Assert.Equal("Player", Wizard.PlayerStaticData.UserName);
            // IndexOf gives each path's first position in server.Received, so the chained
            // comparisons need the three requests sent in that order.
            var paths = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(server.Received, r => r.Key));
            // Signed in (the SDK's channel check switches the features on, then the server's sign-up) before the steps.
            Assert.True(paths.IndexOf("check/click_game") < paths.IndexOf("sdk/sign_up") && paths.IndexOf("sdk/sign_up") < paths.IndexOf("load/index"));
            Assert.True(Zenvalor.OpenFlagMgr.IsEnabled(Zenvalor.OpenFlagType.PC_PLATFORM_LOGIN_FLAG));
            Assert.Contains("mypage/index", paths);
        }
    }

    [Fact]
    public void BootReachesTheSplashAndStopsItsTraceLog()
    {
        File.Delete(LocalLog.TraceInquiryLogPath);
        BuildBootScene();

        Assert.True(Engine.RunUntil(() => Loaded("_Splash"), 300));
        // 30 * 6 further frames run after the splash loads before the quit flag and the trace log
        // are checked.
        Engine.RunFrames(30 * 6);

        Assert.False(Application.IsQuitRequested);
        Assert.False(File.Exists(LocalLog.TraceInquiryLogPath) && File.ReadAllText(LocalLog.TraceInquiryLogPath).Contains("BootApp"));
    }

    [Fact]
    public void BootSceneNameReplacesTheSplash()
    {
        BootApp.BootScene = "_Game";
        BuildBootScene();

        Assert.True(Engine.RunUntil(() => Loaded("_Game"), 300));
        Assert.False(Loaded("_Splash"));
    }

    [Fact]
    public void SecondCopyIsRefusedBySingleInstanceMutexAndTheHostStopsAtTheQuit()
    {
        using (var held = new ManualResetEventSlim())
        using (var release = new ManualResetEventSlim())
        {
            // The mutex is taken on a separate thread because a mutex belongs to the thread that
            // waited for it. held tells the test the wait has ended, and release keeps the mutex
            // held until the test's checks are done.
            var other = new Thread(() =>
            {
                using (var mutex = new Mutex(false, @"Global\NtShadowversePcPlatformGlobalThread"))
                {
                    // A mutex abandoned by an earlier test's ended thread is taken by the wait; one still owned by an
                    // earlier test's thread (the test framework's threads outlive a test) is held all the same.
                    bool taken;
                    try { taken = mutex.WaitOne(5000); } catch (AbandonedMutexException) { taken = true; }
                    held.Set();
                    release.Wait();
                    if (taken) mutex.ReleaseMutex();
                }
            });
            other.Start();
            Assert.True(held.Wait(6000));
            // These three environment variables are read before Main runs and written back in
            // finally, so later tests see the values they had before.
            string[] settings = { "GAME_SERVER_URL", "DANMAKU_SERVER_URL", "RESOURCE_SERVER_URL" };
            string[] kept = System.Array.ConvertAll(settings, System.Environment.GetEnvironmentVariable);
            try
            {
                // A return of 2 is the refused start; after it, a quit is requested, Toolbox.mute
                // stays null and the splash is never loaded.
                Assert.Equal(2, HostProgram.Main(new string[0]));
                Assert.True(Application.IsQuitRequested);
                Assert.Null(Toolbox.mute);
                Assert.False(Loaded("_Splash"));
            }
            finally
            {
                for (int i = 0; i < settings.Length; i++) System.Environment.SetEnvironmentVariable(settings[i], kept[i]);
                release.Set();
                other.Join();
            }
        }
    }
}
