using UnityEngine;

/// <summary>The content of the dialog that asks whether to copy a deck.</summary>
public class DeckCopyDialog : MonoBehaviour
{
	[SerializeField]
	private UILabel _textLabel;

	public void SetText(string text)
	{
		_textLabel.text = text;
	}
}
