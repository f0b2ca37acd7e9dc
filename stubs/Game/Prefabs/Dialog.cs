// Stand-in for the game's prefab assets (not the real prefabs): the common dialog's and a dialog part's.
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
        // A dialog's part of a text and a labelled check box: the text, the check's label, the check,
        // and the check's label sprite, hidden until a script shows it.
        Prefab<NguiObjs>("UI/NtLabelToggleDialogPart", parts =>
        {
            parts.labels = new[] { Child<UILabel>(parts.gameObject, "DescLabel"), Child<UILabel>(parts.gameObject, "ToggleLabel") };
            parts.toggles = new[] { Child<UIToggle>(parts.gameObject, "Toggle") };
            parts.sprites = new[] { Child<UISprite>(parts.gameObject, "ToggleLabelSprite") };
            parts.sprites[0].gameObject.SetActive(false);
        });
    }
}
