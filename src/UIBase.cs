using System.Collections;
using UnityEngine;

/// <summary>
/// Base of a view scene's screen. UIManager calls onFirstStart once when the screen is first
/// made, onOpen each time it is shown, onMove each frame while it shows and onClose when another
/// view scene replaces it.
/// </summary>
public class UIBase : MonoBehaviour
{
	/// <summary>Whether the footer menu shows over this screen.</summary>
	public bool IsShowFooterMenu = true;

	/// <summary>Colour codes of the UI's colour master.</summary>
	public enum eColorCodeId
	{
		DECISION_BTN_2_COLOR,
		COMPETITION_DECISION_BUTTON_EFFECT_COLOR,
		QuestBackButtonGradientTop,
		QuestBackButtonGradientBottom,
		QuestFooterGradientTop,
		QuestFooterGradientBottom,
		QuestFooterOutline,
	}

	public virtual void onFirstStart()
	{
	}

	protected virtual void onOpen()
	{
	}

	protected virtual void onClose()
	{
	}

	public virtual void onMove()
	{
	}

	/// <summary>UIManager opens and closes the screen through these.</summary>
	public void Open()
	{
		onOpen();
	}

	public void Close()
	{
		onClose();
	}

	/// <summary>False for a screen that draws its own background instead of the common one.</summary>
	public virtual bool IsUseCommonBackground()
	{
		return true;
	}

	/// <summary>Whether the screen may be left now; backupExec runs the leaving later when it may not.</summary>
	public virtual bool IsGetOutOfScene(System.Action backupExec)
	{
		return true;
	}

	/// <summary>Gives the screen's widgets their atlases and fonts; the art is blank here.</summary>
	public virtual IEnumerator assetSetting()
	{
		yield break;
	}

	protected virtual void OnDestroy()
	{
	}
}
