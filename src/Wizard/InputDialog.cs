using UnityEngine;

namespace Wizard
{
	/// <summary>
	/// Dialog with a text input.
	/// </summary>
	public class InputDialog
	{
		/// <summary>
		/// Opens a dialog with one input. InputAreaObjs.labels[0] holds the text typed, [2] and [3]
		/// the caption and hint; the first button is pressed once the text is not empty.
		/// </summary>
		public static DialogBase Create(int labelWidth, int characterLimit, UIInput.KeyboardType keyboardType)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.DecisionBtn);
			var area = new GameObject("InputArea").AddComponent<NguiObjs>();
			area.labels = new UILabel[4];
			for (int i = 0; i < area.labels.Length; i++) {
				area.labels[i] = new GameObject("Label" + i).AddComponent<UILabel>();
				area.labels[i].transform.SetParent(area.transform, false);
			}
			var input = new GameObject("Input").AddComponent<UIInput>();
			input.transform.SetParent(area.transform, false);
			input.characterLimit = characterLimit;
			input.keyboardType = keyboardType;
			input.onChange.Add(new EventDelegate(() => area.labels[0].text = input.value));
			dialog.InputAreaObjs = area;
			dialog.SetObj(area.gameObject);
			return dialog;
		}

		/// <summary>
		/// Cuts the text of the input being edited (UIInput.current) to characterLimit; 0 means no limit.
		/// </summary>
		public static void TextInputLimitCheck(int characterLimit)
		{
			var input = UIInput.current;
			if (input == null || characterLimit <= 0 || input.value.Length <= characterLimit) return;

			input.value = input.value.Substring(0, characterLimit);
		}
	}
}
