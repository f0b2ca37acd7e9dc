using UnityEngine;

/// <summary>Lays its active children out in one row, each spacing apart.</summary>
public class FlexibleGrid : MonoBehaviour
{
	public float spacing = 100f;

	public void Reposition()
	{
		int index = 0;
		foreach (Transform child in transform) {
			if (!child.gameObject.activeSelf) {
				continue;
			}
			child.localPosition = new Vector3(index * spacing, child.localPosition.y, child.localPosition.z);
			index++;
		}
	}
}
