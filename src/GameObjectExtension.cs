using UnityEngine;

/// <summary>The game's shorthands on GameObject.</summary>
public static class GameObjectExtension
{
	/// <summary>Puts the object and everything under it on the layer.</summary>
	/// <summary>Puts obj on layer, and everything under it too when isChildren is set.</summary>
	public static void SetLayer(this GameObject obj, int layer, bool isChildren = true)
	{
		obj.layer = layer;
		if (!isChildren) {
			return;
		}
		foreach (Transform child in obj.transform) {
			child.gameObject.SetLayer(layer, true);
		}
	}

	public static void SetLayerAll(this GameObject obj, int layer)
	{
		MotionUtils.SetLayerAll(obj, layer);
	}
}
