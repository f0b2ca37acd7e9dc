using UnityEngine;

/// <summary>Small helpers for components.</summary>
public static class MonoUtils
{
	/// <summary>Puts the transform at its parent's origin, unturned and unscaled.</summary>
	public static void Reset(Transform transform)
	{
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}

	/// <summary>Shows or hides the component's object; a missing component is skipped.</summary>
	public static void SetActive(Component component, bool isActive)
	{
		if (component != null) {
			component.gameObject.SetActive(isActive);
		}
	}
}
