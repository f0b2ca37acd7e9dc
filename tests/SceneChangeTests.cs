/*
 * Boots through BootSystem and checks Toolbox.SceneManager's scene changes. A change to _Game
 * unloads assets once, builds the game managers and UI at the Title view and leaves no BlankScene
 * object. Keeping assets skips the unload. A second GameSeed loads nothing more, and DebugSeed
 * removes an ObbShifter clone and itself.
 */
using Cute;
using UnityEngine;
using Xunit;

public class SceneChangeTests : TestWorld
{
    [Fact]
    public void BlankSceneUnloadsAssetsAndLoadsTheGameSceneWithItsManagers()
    {
        new GameObject("BootSystem").AddComponent<BootSystem>();
        Engine.RunFrames(1);

        // With no keep flag the change unloads all assets; three more frames let the managers
        // finish.
        Toolbox.SceneManager.ChangeScene(SceneType._Game, "Next");
        Assert.True(Engine.RunUntil(() => Loaded("_Game"), 100));
        Engine.RunFrames(3);

        Assert.Equal(1, Toolbox.AssetManager.UnloadAllCount);
        Assert.NotNull(GameMgr.GetIns().GetGameObjMgr().GetUIContainer());
        Assert.Equal(UIManager.ViewScene.Title, UIManager.GetInstance().GetCurrentScene());
        Assert.Null(GameObject.Find("BlankScene"));
    }

    [Fact]
    public void KeepAssetsLeavesAssetsLoaded()
    {
        new GameObject("BootSystem").AddComponent<BootSystem>();
        Engine.RunFrames(1);

        // The third argument true keeps assets, so UnloadAllCount stays 0.
        Toolbox.SceneManager.ChangeScene(SceneType._Splash, "", true);
        Assert.True(Engine.RunUntil(() => Loaded("_Splash"), 100));

        Assert.Equal(0, Toolbox.AssetManager.UnloadAllCount);
    }

    [Fact]
    public void GameSeedLoadsGameSceneOnceAndDebugSeedRemovesShifter()
    {
        new GameObject("GameSeed").AddComponent<GameSeed>();
        Assert.True(Engine.RunUntil(() => Loaded("_Game"), 100));
        Engine.RunFrames(3);
        // A second GameSeed after _Game is loaded must not load it again.
        new GameObject("GameSeed").AddComponent<GameSeed>();
        Engine.RunFrames(5);
        Assert.Single(UnityEngine.SceneManagement.SceneManager.LoadedSceneNames, "_Game");

        new GameObject("ObbShifter(Clone)");
        new GameObject("DebugSeed").AddComponent<DebugSeed>();
        Engine.RunFrames(2);
        Assert.Null(GameObject.Find("ObbShifter(Clone)"));
        Assert.Null(GameObject.Find("DebugSeed"));
    }
}
