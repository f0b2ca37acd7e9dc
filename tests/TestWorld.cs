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
        Toolbox.SavedataManager = null;
        Toolbox.ResourcesManager = null;
        Toolbox.QualityManager = null;
        Toolbox.ServerListManager = null;
        Toolbox.DeviceManager = null;
        Toolbox.TitleUI = null;
        Wizard.CardMaster.GetInstance().GetCardParameters().Clear();
        // The masters read on first use are read again, from the shipped files, as at the program's start.
        foreach (var field in typeof(Wizard.Data.MasterData).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
        {
            if (field.Name.StartsWith("m_")) field.SetValue(Wizard.Data.Master, null);
        }
        BootNetwork.IsDoneLanguageSetting = false;
        BootApp.BootScene = null;
        Wizard.Battle.Recovery.RecoveryRecordManagerBase.DeleteRecoveryFile();
        foreach (Zenvalor.OpenFlagType flag in Enum.GetValues(typeof(Zenvalor.OpenFlagType)))
            Zenvalor.OpenFlagMgr.Set(flag, false);
        GameScenes.Register();
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        ReleaseSingleInstanceMutex();
    }

    private static void ReleaseSingleInstanceMutex()
    {
        if (Toolbox.mute == null) return;
        // Released as often as taken: a restart within a test takes it again on the same thread.
        try { while (true) Toolbox.mute.ReleaseMutex(); } catch (ApplicationException) { }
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

    /// <summary>
    /// The game scene's objects, built by the scene's own builder: GameMgr with its UI containers,
    /// and the UIManager (which opens the title on its first frame unless a view is opened first).
    /// </summary>
    internal static UIManager BuildGameManagers()
    {
        Toolbox.ResourcesManager = new Cute.ResourcesManager();
        GameScenes.BuildGame();
        return UIManager.GetInstance();
    }

    /// <summary>The card master from the server stand-in's reply, loaded as the title's load step does.</summary>
    internal static void LoadCardMaster()
    {
        bool loaded = false;
        Wizard.CardMaster.InitializeCardMaster("test", () => loaded = true);
        Xunit.Assert.True(Engine.RunUntil(() => loaded, 300));
    }

    /// <summary>The program started from its boot against the server stand-in, run to the home screen; false when it does not get there.</summary>
    protected static bool BootToHome(GameServer.GameServerStandIn server)
    {
        CustomPreference.SetApplicationServerURL(server.Url);
        BuildBootScene();
        return Engine.RunUntil(AtHome, 3000);
    }

    /// <summary>A click on a button object, as the player gives it: the object must be shown.</summary>
    protected static void Click(Component c)
    {
        Assert.True(c.gameObject.activeInHierarchy, c.name + " is not shown");
        c.gameObject.SendMessage("OnClick");
    }

    /// <summary>The reply that the server stand-in ships for an API path.</summary>
    protected static string ShippedReply(string path)
    {
        return System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Replies", path + ".json"));
    }

    /// <summary>The home screen is open and ready.</summary>
    protected static bool AtHome()
    {
        return UIManager.GetInstance() != null && UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.MyPage && UIManager.GetInstance().IsReadyViewScene;
    }

    protected static bool Loaded(string scene)
    {
        return SceneManager.LoadedSceneNames.Contains(scene);
    }
}

/// <summary>A dialog's button pressed as the player does: a click on its button object, which must be shown.</summary>
internal static class DialogClicks
{
    internal static void ClickButton(this DialogBase dialog, int index)
    {
        var button = new[] { dialog.button1, dialog.button2, dialog.button3, dialog.button4 }[index];
        Assert.True(button.gameObject.activeInHierarchy, dialog.Title + ": button " + index + " is not shown");
        button.gameObject.SendMessage("OnClick");
    }
}
