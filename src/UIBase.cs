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

	public virtual void onOpen()
	{
	}

	public virtual void onClose()
	{
	}

	protected virtual void OnDestroy()
	{
	}
}
