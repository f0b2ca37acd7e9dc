// The start: does Unity's part for the boot scene. It builds the boot scene's objects, runs
// frames on the engine stand-in and prints what the program logs. A scene name given on the
// command line becomes BootApp.BootScene.
using System;
using System.Linq;
using Cute;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class HostProgram
{
    public static int Main(string[] args)
    {
        if (args.Length > 0)
        {
            BootApp.BootScene = args[0];
        }

        new GameObject("BootSystem").AddComponent<BootSystem>();
        var network = new GameObject("NetworkManager");
        network.AddComponent<NetworkManager>();
        network.AddComponent<BootNetwork>();
        new GameObject("BootApp").AddComponent<BootApp>();

        string target = BootApp.BootScene ?? SceneType._Splash.ToString();
        bool reached = Engine.RunUntil(() => SceneManager.LoadedSceneNames.Contains(target) || Application.IsQuitRequested, 3000);
        Engine.RunFrames(10);

        if (Application.IsQuitRequested)
        {
            Console.WriteLine("Boot: the application quit.");
            return 2;
        }
        Console.WriteLine(reached ? "Boot: reached scene " + target : "Boot: did not reach " + target);
        return reached ? 0 : 1;
    }
}
