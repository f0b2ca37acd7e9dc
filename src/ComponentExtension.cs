using UnityEngine;

/// <summary>Shortcuts on components.</summary>
public static class ComponentExtension
{
	/// <summary>Shows or hides the component's object.</summary>
	public static void SetActive(this Component component, bool isActive)
	{
		component.gameObject.SetActive(isActive);
	}
}
