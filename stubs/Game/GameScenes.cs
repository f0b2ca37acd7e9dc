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

    // The game scene: the game's managers (with the focus manager) and the UI manager, which opens the title.
    public static void BuildGame()
    {
        new GameObject("_GameManager").AddComponent<GameMain>();
        new GameObject("FocusMgr").AddComponent<FocusMgr>();
        UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
        // The home screens' UI camera and the system UI's root (the bingo page's atlas and anchors).
        ui.MyPageUICameraObj.AddComponent<Camera>();
        ui.UIRootSystem = new GameObject("UIRootSystem");
        // The footer: a menu button for each of the home screen's menus.
        ui._Footer = new GameObject("Footer").AddComponent<Footer>();
        ui._Footer.transform.SetParent(ui.transform, false);
        ui._Footer._underButtons = new UIButton[System.Enum.GetValues(typeof(MyPageMenu.MenuIndex)).Length];
        for (int i = 0; i < ui._Footer._underButtons.Length; i++)
        {
            ui._Footer._underButtons[i] = new GameObject(((MyPageMenu.MenuIndex)i).ToString()).AddComponent<UIButton>();
            ui._Footer._underButtons[i].transform.SetParent(ui._Footer.transform, false);
        }
        // Its marks are hidden until the code shows them, as a prefab holds them.
        foreach (GameObject mark in new[] { ui._Footer.ShopBadgeIcon, ui._Footer.ArenaBadgeIcon, ui._Footer.SoloPlayBadgeIcon, ui._Footer.InviteIcon })
        {
            mark.SetActive(false);
        }
    }
}
