using UnityEngine;

/// <summary>Puts a fixed text of the system texts on the label it sits on, while enabled.</summary>
public class StaticTextForUILabel : MonoBehaviour
{
	[SerializeField]
	private string _textId = "";

	void OnEnable()
	{
		GetComponent<UILabel>().text = Wizard.Data.SystemText.Get(_textId);
	}
}
