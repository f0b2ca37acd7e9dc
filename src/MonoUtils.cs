using UnityEngine;

/// <summary>Small helpers for components.</summary>
public static class MonoUtils
{
	/// <summary>Shows or hides the component's object; a missing component is skipped.</summary>
	public static void SetActive(Component component, bool isActive)
	{
		if (component != null) {
			component.gameObject.SetActive(isActive);
		}
	}
}
