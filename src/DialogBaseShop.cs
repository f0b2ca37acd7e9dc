using UnityEngine;

/// <summary>What the shop screens set on a dialog: back view place, left title, disabled buttons.</summary>
public partial class DialogBase
{
	public Vector3 BackViewPosition { get; private set; }
	public string TitleLeft { get; private set; }

	public GameObject Btn1GameObject {
		get { return button1.gameObject; }
	}

	public void SetBackViewPosition(Vector3 position)
	{
		BackViewPosition = position;
	}

	public void SetTitleLeftLabel(string text)
	{
		TitleLeft = text;
	}

	/// <summary>The dialog closes only by its buttons.</summary>
	public void SetDialogNoClose()
	{
		isNotCloseWindowButton = true;
	}

	public void SetButtonDisable(bool isDisable1, bool isDisable2, bool isDisable3)
	{
		button1.isEnabled = !isDisable1;
		button2.isEnabled = !isDisable2;
		button3.isEnabled = !isDisable3;
	}
}
