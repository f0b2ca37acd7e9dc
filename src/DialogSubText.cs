using UnityEngine;

/// <summary>A second, smaller text under a dialog's text.</summary>
public class DialogSubText : MonoBehaviour
{
	public UILabel LabelSubText;

	public void SetSubText(string text)
	{
		LabelSubText.text = text;
	}
}
