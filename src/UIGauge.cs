using UnityEngine;

/// <summary>A fill gauge; Value is the filled part from 0 to 1.</summary>
public class UIGauge : MonoBehaviour
{
	public float Value { get; set; }
}
