// Stand-in for the game's prefab assets (not the real prefabs): the title's and the game scene's.
using UnityEngine;
using Wizard;
using Zenvalor;

public static partial class GamePrefabs
{
    static void RegisterTitle()
    {
        // The sub UI container holds the camera that GameObjMgr.CreateUIContainer looks up.
        Resources.RegisterPrefab("Prefab/Container/_SubUIContainer", () =>
        {
            var container = new GameObject("_SubUIContainer");
            new GameObject("Camera").AddComponent<Camera>().transform.SetParent(container.transform);
            return container;
        });
        Prefab<TitleUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.Title);
        Prefab<NtLoginQueueUI>(LoginQueueManager.WAITING_POPUP_PATH);
        Prefab<NtLoginQueueCancelUI>(LoginQueueManager.CANCEL_POPUP_PATH);
        Prefab<NtLoginQueueEnterUI>(LoginQueueManager.ENTER_POPUP_PATH);
        Prefab<CreateNameDynamicView>("UI/CreateNameView");
        Prefab<DialogSubText>("UI/layoutParts/Dialog/DialogSubText");
    }
}
