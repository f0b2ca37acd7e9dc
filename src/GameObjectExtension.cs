using UnityEngine;

/// <summary>The game's shorthands on GameObject.</summary>
public static class GameObjectExtension
{
	/// <summary>Puts the object and everything under it on the layer.</summary>
	public static void SetLayerAll(this GameObject obj, int layer)
	{
		MotionUtils.SetLayerAll(obj, layer);
	}
}
