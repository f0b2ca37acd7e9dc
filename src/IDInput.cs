using UnityEngine;

/// <summary>The ID entry field put into a dialog (e.g. the room ID of a room to join).</summary>
public class IDInput : MonoBehaviour
{
	[SerializeField]
	private UIInput _input;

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
		_input.value = "";
	}
}
