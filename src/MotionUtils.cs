using UnityEngine;

/// <summary>Helpers for the battle's motions: layers of a whole object tree and digits of a number.</summary>
public static class MotionUtils
{
	/// <summary>Puts the object and everything under it on the layer.</summary>
	public static void SetLayerAll(GameObject obj, int layer)
	{
		obj.layer = layer;
		foreach (Transform child in obj.transform)
		{
			SetLayerAll(child.gameObject, layer);
		}
	}

	/// <summary>The number of decimal digits of value, e.g. 25 gives 2 and 0 gives 1.</summary>
	public static int GetDigit(int value)
	{
		return Mathf.Abs(value).ToString().Length;
	}
}
