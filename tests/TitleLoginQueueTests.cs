/*
 * Runs the title's login-queue step against a server that first keeps the player waiting and then
 * lets them in, checking the waiting screen's position and wait labels after each reply and
 * checking the enter screen's countdown. StartGame writes a temporary system-text file, so that
 * the labels format from known keys, and builds the game scene. StartQueue then starts an
 * NtLoginQueueProc once the reply is in place. Each later PutQueue changes what the repeated queue
 * checks return.
 */
using System.IO;
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;
using Zenvalor;

public class TitleLoginQueueTests : TestWorld
{
    /// <summary>
    /// The text root is redirected per test and restored on dispose, so later tests read the
    /// shipped texts again.
    /// </summary>
    readonly string _savedRoot = Resources.RootPath;

    public override void Dispose()
    {
        Resources.RootPath = _savedRoot;
        base.Dispose();
    }

    /// <summary>The game scene's managers, the queue screens' prefabs and texts with their numbers.</summary>
    GameServerStandIn StartGame()
    {
        var server = new GameServerStandIn();
        CustomPreference.SetApplicationServerURL(server.Url);
        // A fresh GUID folder keeps each run's text file apart from the others.
        Resources.RootPath = Path.Combine(Path.GetTempPath(), "title-texts-" + System.Guid.NewGuid());
        Directory.CreateDirectory(Path.Combine(Resources.RootPath, "Text"));
        File.WriteAllText(Path.Combine(Resources.RootPath, "Text/SystemText.txt"),
            "Nt_Queue_004,pos {0}\nNt_Queue_005,wait {0}\nSystem_0007,s\nSystem_0008,min\n");
        // The system texts are reloaded so that the queue labels format from the four keys written
        // above.
        Data.SystemText.Initialize();
        BuildGameScene();
        return server;
    }

    /// <summary>What the game scene holds for the title: network, UI manager and the game's managers.</summary>
    internal static void BuildGameScene()
    {
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        BuildGameManagers();
    }

    static void PutQueue(GameServerStandIn server, int ret, int pos, int wait)
    {
        // ret 1 keeps the player waiting at pos with wait_time seconds left, and ret 0 lets them
        // in.
        server.Put("queue", "{\"data_headers\":{\"result_code\":1},\"data\":{\"ret\":" + ret + ",\"pos\":" + pos
            + ",\"wait_time\":" + wait + ",\"token\":\"tk\",\"seg_id\":\"sg\"}}");
    }

    static string Label<T>(string name) where T : Component
    {
        // Inactive children are searched too, and the first label with that name is used.
        return Object.FindObjectOfType<T>().GetComponentsInChildren<UILabel>(true).First(l => l.gameObject.name == name).text;
    }

    /// <summary>The title's queue step, started while the server puts the player 12th.</summary>
    static NtLoginQueueProc StartQueue(GameServerStandIn server)
    {
        PutQueue(server, 1, 12, 150);
        var proc = new NtLoginQueueProc(UIManager.GetInstance());
        proc.Start();
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<NtLoginQueueUI>() != null, 100));
        // Two more frames let the waiting screen start and fill its labels.
        Engine.RunFrames(2);
        return proc;
    }

    [Fact]
    public void WaitingScreenFollowsEachWaitEventAndEnterScreenEntersAfterCountdown()
    {
        using (var server = StartGame())
        {
            var proc = StartQueue(server);
            Assert.Equal("pos 12", Label<NtLoginQueueUI>("m_QueuePos"));
            // 150 seconds shows as "2min", the whole minutes with the remainder dropped, while 45
            // seconds below shows as "45s".
            Assert.Equal("wait 2min", Label<NtLoginQueueUI>("m_QueueWaitTime"));

            PutQueue(server, 1, 3, 45);
            Assert.True(Engine.RunUntil(() => Label<NtLoginQueueUI>("m_QueuePos") == "pos 3", 300));
            Assert.Equal("wait 45s", Label<NtLoginQueueUI>("m_QueueWaitTime"));
            Assert.Single(Object.FindObjectsOfType<NtLoginQueueUI>());

            PutQueue(server, 0, 0, 0);
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<NtLoginQueueEnterUI>() != null, 300));
            Assert.False(proc.IsFinished);
            // The step is still unfinished 270 frames after the enter screen opens, and it
            // finishes within 60 more frames, when its countdown runs out.
            Engine.RunFrames(30 * 9);
            Assert.False(proc.IsFinished);
            Assert.True(Engine.RunUntil(() => proc.IsFinished, 60));
            Assert.False(proc.IsCanceled);
            Assert.Equal(new[] { "queue", "queue" }, server.Received.Take(2).Select(r => r.Key));
        }
    }
}
