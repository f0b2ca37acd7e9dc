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
        // The title holds the data transfer button; its InputObj is read by nothing (the input dialog
        // is made from a prefab of its own), so it holds none. A tap on the title (its full-screen
        // collider) reaches OnClickTitle. No footer shows over the title.
        Prefab<TitleUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.Title, title =>
        {
            title.IsShowFooterMenu = false;
            var tap = Child<UIButton>(title.gameObject, "TapArea");
            tap.gameObject.AddComponent<BoxCollider>();
            tap.onClick.Add(new EventDelegate(title, "OnClickTitle"));
            var translate = Child<NtDataTranslate>(title.gameObject, "NtDataTranslate");
            Object.DestroyImmediate(translate.InputObj.gameObject);
            translate.InputObj = null;
        });
        Prefab<NtDataTranslateInput>("UI/Dialog/NtDataTranslateInput");
        // The login queue's screens, each with its close button (see QueueCloseButton).
        Prefab<NtLoginQueueUI>(LoginQueueManager.WAITING_POPUP_PATH, QueueCloseButton);
        Prefab<NtLoginQueueCancelUI>(LoginQueueManager.CANCEL_POPUP_PATH, QueueCloseButton);
        Prefab<NtLoginQueueEnterUI>(LoginQueueManager.ENTER_POPUP_PATH, QueueCloseButton);
        Prefab<CreateNameDynamicView>("UI/CreateNameView", view =>
        {
            Child<UIButton>(view.gameObject, "CreateButton").onClick.Add(new EventDelegate(view, "OnClickCreate"));
            Child<UIButton>(view.gameObject, "CloseButton").onClick.Add(new EventDelegate(view, "OnClickClose"));
        });
        Prefab<DialogSubText>("UI/layoutParts/Dialog/DialogSubText");
    }

    /// <summary>
    /// A queue screen's close button: its click runs the screen's OnClickedCloseBtn, then closes the
    /// screen's dialog, as the screen's other buttons do (its dialog is made without a close button).
    /// </summary>
    static void QueueCloseButton(MonoBehaviour screen)
    {
        var close = Child<UIButton>(screen.gameObject, "m_BtnClose");
        close.onClick.Add(new EventDelegate(screen, "OnClickedCloseBtn"));
        close.onClick.Add(new EventDelegate(screen, "CloseDialog"));
    }
}
