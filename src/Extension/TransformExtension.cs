/*
 * Shifts a transform's local y by an offset through a copied Vector3 that is written back, keeping
 * x and z.
 */
using UnityEngine;

namespace Extension
{
	/// <summary>Shorthands for moving a transform.</summary>
	public static class TransformExtension
	{
		public static void AddPositionY(this Transform transform, float y)
		{
			Vector3 position = transform.localPosition;
			position.y += y;
			transform.localPosition = position;
		}
	}
}
