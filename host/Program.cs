// The start: does Unity's part. It starts the game server and comment server stand-ins on this
// machine and points the client's settings at them, registers the game's scenes and prefabs with
// the engine stand-in, builds the boot scene's objects, runs frames and prints what the program
// logs, until the home screen is reached. A scene name given on the command line becomes
// BootApp.BootScene.
using System;
using Cute;
using GameServer;
using UnityEngine;

public static class HostProgram
{
    public static int Main(string[] args)
    {
        if (args.Length > 0)
        {
            BootApp.BootScene = args[0];
        }

        using (var server = new GameServerStandIn())
        using (var comments = new CommentServerStandIn())
        {
            PointAt("GAME_SERVER_URL", server.Url);
            PointAt("DANMAKU_SERVER_URL", comments.Url);
            PointAt("RESOURCE_SERVER_URL", server.Url);
            GameScenes.Register();

            new GameObject("BootSystem").AddComponent<BootSystem>();
            var network = new GameObject("NetworkManager");
            network.AddComponent<NetworkManager>();
            network.AddComponent<BootNetwork>();
            new GameObject("BootApp").AddComponent<BootApp>();

            bool reached = Engine.RunUntil(() => HomeScreenReady() || Application.IsQuitRequested, 20000);
            if (!Application.IsQuitRequested)
            {
                Engine.RunFrames(10);
            }

            if (Application.IsQuitRequested)
            {
                Console.WriteLine("Host: the application quit.");
                return 2;
            }
            Console.WriteLine(reached ? "Host: reached the home screen" : "Host: did not reach the home screen");
            return reached ? 0 : 1;
        }
    }

    static void PointAt(string setting, string url)
    {
        if (Environment.GetEnvironmentVariable(setting) == null)
        {
            Environment.SetEnvironmentVariable(setting, url);
        }
    }

    static bool HomeScreenReady()
    {
        UIManager ui = UIManager.GetInstance();
        return ui != null && ui.GetCurrentScene() == UIManager.ViewScene.MyPage && ui.IsReadyViewScene;
    }
}
