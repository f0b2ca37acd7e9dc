using System;
using System.Linq;
using Cute;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from an empty engine and game state, and builds the boot scene as the host does.</summary>
public abstract class TestWorld : IDisposable
{
    [System.Runtime.InteropServices.DllImport("windowsProject")] static extern void StandIn_Reset();

    protected TestWorld()
    {
        StandIn_Reset();
        ReleaseSingleInstanceMutex();
        Engine.Reset();
        Toolbox.BootSystem = null;
        Toolbox.BootNetwork = null;
        Toolbox.NetworkManager = null;
        Toolbox.SceneManager = null;
        Toolbox.AssetManager = null;
        BootNetwork.IsDoneLanguageSetting = false;
        BootApp.BootScene = null;
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        ReleaseSingleInstanceMutex();
    }

    private static void ReleaseSingleInstanceMutex()
    {
        if (Toolbox.mute == null) return;
        try { Toolbox.mute.ReleaseMutex(); } catch (ApplicationException) { }
        Toolbox.mute.Dispose();
        Toolbox.mute = null;
    }

    protected static void BuildBootScene()
    {
        new GameObject("BootSystem").AddComponent<BootSystem>();
        var network = new GameObject("NetworkManager");
        network.AddComponent<NetworkManager>();
        network.AddComponent<BootNetwork>();
        new GameObject("BootApp").AddComponent<BootApp>();
    }

    /// <summary>The sub UI container prefab holds the camera that GameObjMgr.CreateUIContainer looks up.</summary>
    protected static void RegisterSubUIContainer()
    {
        Resources.RegisterPrefab("Prefab/Container/_SubUIContainer", () =>
        {
            var container = new GameObject("_SubUIContainer");
            new GameObject("Camera").AddComponent<Camera>().transform.SetParent(container.transform);
            return container;
        });
    }

    /// <summary>The game scene's managers: GameMgr with its UI containers, and the UIManager.</summary>
    protected static UIManager BuildGameManagers()
    {
        RegisterSubUIContainer();
        Toolbox.ResourcesManager = new Cute.ResourcesManager();
        GameMgr.CreateIns();
        GameMgr.GetIns().CreateMgrIns(new GameObject("_GameManager"));
        return new GameObject("UIManager").AddComponent<UIManager>();
    }

    protected static bool Loaded(string scene)
    {
        return SceneManager.LoadedSceneNames.Contains(scene);
    }
}
