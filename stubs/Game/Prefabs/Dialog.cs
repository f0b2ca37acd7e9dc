// Stand-in for the game's prefab assets (not the real prefabs): the common dialog's.
using UnityEngine;

public static partial class GamePrefabs
{
    static void RegisterDialog()
    {
        // Four button objects from the left, hidden until the dialog's layout or AddButton gives
        // them a button; a click on one presses the dialog's button of its place. The close button
        // object closes the dialog with no choice.
        Prefab<DialogBase>(UIManager.DIALOG_PATH, dialog =>
        {
            UIButton[] buttons = { dialog.button1, dialog.button2, dialog.button3, dialog.button4 };
            for (int i = 0; i < buttons.Length; i++)
            {
                var press = new EventDelegate(dialog, "OnClickButton");
                press.parameters[0].value = i;
                buttons[i].onClick.Add(press);
                buttons[i].gameObject.SetActive(false);
            }
            dialog.closeButton.onClick.Add(new EventDelegate(dialog, "Close"));
        });
    }
}
