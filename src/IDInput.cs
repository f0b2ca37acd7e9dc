using UnityEngine;

/// <summary>The ID entry field put into a dialog (e.g. the room ID of a room to join).</summary>
public class IDInput : MonoBehaviour
{
	[SerializeField]
	private UIInput _input;

	/// <summary>The dialog the input is in: its decide button is on only while an ID is typed.</summary>
	public DialogBase CurrentDialogBase { get; set; }

	/// <summary>What was typed.</summary>
	public string InputID
	{
		get { return _input.value; }
	}

	public static IDInput Create(GameObject parent)
	{
		GameObject go = new GameObject("IDInput");
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<IDInput>();
	}

	/// <summary>Empties the field and lets it take digits characters.</summary>
	public void InitInputID(int digits)
	{
		_input.characterLimit = digits;
		EventDelegate.Set(_input.onChange, UpdateDecideButton);
		_input.value = "";
		UpdateDecideButton();
	}

	private void UpdateDecideButton()
	{
		if (CurrentDialogBase != null) {
			CurrentDialogBase.SetButtonDisable(string.IsNullOrEmpty(_input.value));
		}
	}
}
