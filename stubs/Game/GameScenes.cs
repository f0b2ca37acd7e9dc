// Stand-in for the game's Unity scene assets (not the real scenes): what each scene holds as the
// code expects to find it, registered with the engine stand-in's SceneManager, and the prefab
// assets (stubs/Game/Prefabs/) registered with its Resources. The host and the tests register
// them once the engine starts.
using Cute;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameScenes
{
    public static void Register()
    {
        // The splash scene's seed loads the game scene over it.
        SceneManager.RegisterScene(SceneType._Splash.ToString(), () => new GameObject("GameSeed").AddComponent<GameSeed>());
        SceneManager.RegisterScene(SceneType._Game.ToString(), BuildGame);
        GamePrefabs.Register();
    }

    // The game scene: the game's managers and the UI manager, which opens the title.
    public static void BuildGame()
    {
        new GameObject("_GameManager").AddComponent<GameMain>();
        new GameObject("UIManager").AddComponent<UIManager>();
    }
}
