using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;
using Zenvalor;

/// <summary>From the program's start, the player in the login queue leaves it by the queue screens' buttons.</summary>
public class TitleLoginQueueCloseTests : TestWorld
{
    const string Wait = "{\"data_headers\":{\"result_code\":1},\"data\":{\"ret\":1,\"pos\":12,\"wait_time\":150}}";

    /// <summary>The boot as the host does it, while the server keeps the player waiting, up to the waiting screen.</summary>
    static void BootToQueue(GameServerStandIn server)
    {
        server.Put("queue", Wait);
        CustomPreference.SetApplicationServerURL(server.Url);
        BuildBootScene();
        WaitFor<NtLoginQueueUI>(3000);
    }

    /// <summary>Runs until the screen T is open, alone, and started.</summary>
    static void WaitFor<T>(int frames) where T : Component
    {
        Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<T>().Length == 1, frames));
        Engine.RunFrames(1);
    }

    static void Click<T>(string button) where T : Component
    {
        Object.FindObjectOfType<T>().GetComponentsInChildren<UIButton>(true).Single(b => b.name == button).gameObject.SendMessage("OnClick");
    }

    /// <summary>The title, its queue step left and no queue screen open; no more checks are sent.</summary>
    static void AssertQueueLeft(GameServerStandIn server)
    {
        int checks = server.Received.Count(r => r.Key == "queue");
        Engine.RunFrames(30 * 12);
        Assert.Equal(checks, server.Received.Count(r => r.Key == "queue"));
        Assert.Empty(Object.FindObjectsOfType<DialogBase>());
        Assert.Equal(UIManager.ViewScene.Title, UIManager.GetInstance().GetCurrentScene());
        Assert.IsType<NtLoginQueueProc>(Toolbox.TitleUI.m_gameSetup.CurrentProc);
        Assert.True(Toolbox.TitleUI.m_gameSetup.CurrentProc.IsCanceled);
    }

    // The waiting screen's close asks first: its cancel popup goes back to waiting, or its quit or close leaves
    // the queue for the title, whose tap runs the steps again (the shipped reply lets the player in).
    [Theory]
    [InlineData("m_BtnQuit")]
    [InlineData("m_BtnClose")]
    public void CloseThenCancelPopupLeavesTheQueueForTheTitle(string leave)
    {
        using (var server = new GameServerStandIn())
        {
            BootToQueue(server);
            Click<NtLoginQueueUI>("m_BtnClose");
            WaitFor<NtLoginQueueCancelUI>(10);
            Engine.RunFrames(30 * 6);
            Assert.Null(Object.FindObjectOfType<NtLoginQueueUI>());

            Click<NtLoginQueueCancelUI>("m_BtnBack");
            WaitFor<NtLoginQueueUI>(10);
            Assert.Null(Object.FindObjectOfType<NtLoginQueueCancelUI>());

            Click<NtLoginQueueUI>("m_BtnClose");
            WaitFor<NtLoginQueueCancelUI>(10);
            Click<NtLoginQueueCancelUI>(leave);
            AssertQueueLeft(server);

            server.Put("queue", GameServerStandIn.PlainSuccess);
            Toolbox.TitleUI.transform.Find("TapArea").SendMessage("OnClick");
            Assert.True(Engine.RunUntil(AtHome, 1200));
        }
    }

    // The enter popup's close leaves the queue: its countdown, which would enter, stops.
    [Fact]
    public void EnterPopupCloseLeavesTheQueue()
    {
        using (var server = new GameServerStandIn())
        {
            BootToQueue(server);
            server.Put("queue", GameServerStandIn.PlainSuccess);
            WaitFor<NtLoginQueueEnterUI>(300);
            Assert.Null(Object.FindObjectOfType<NtLoginQueueUI>());

            Click<NtLoginQueueEnterUI>("m_BtnClose");
            AssertQueueLeft(server);
            Assert.False(Toolbox.TitleUI.m_gameSetup.CurrentProc.IsFinished);
        }
    }
}
