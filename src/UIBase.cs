using UnityEngine;

/// <summary>
/// Base of a view scene's screen. UIManager calls onFirstStart once when the screen is first
/// made, onOpen each time it is shown and onClose when another view scene replaces it.
/// </summary>
public class UIBase : MonoBehaviour
{
	/// <summary>Whether the footer menu shows over this screen.</summary>
	public bool IsShowFooterMenu = true;

	public virtual void onFirstStart()
	{
	}

	/// <summary>Colour codes of the UI's colour master.</summary>
	public enum eColorCodeId
	{
		DECISION_BTN_2_COLOR,
		COMPETITION_DECISION_BUTTON_EFFECT_COLOR,
	}

	/// <summary>Runs onOpen for UIManager.</summary>
	public void CallOnOpen()
	{
		onOpen();
	}

	/// <summary>Runs onClose for UIManager.</summary>
	public void CallOnClose()
	{
		onClose();
	}

	protected virtual void onOpen()
	{
	}

	protected virtual void onClose()
	{
	}

	protected virtual void OnDestroy()
	{
	}
}
