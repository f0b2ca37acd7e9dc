using UnityEngine;

/// <summary>The limited crystal offer dialog; a finished purchase closes the open one.</summary>
public class SpecialCrystalDialog : MonoBehaviour
{
	private static SpecialCrystalDialog s_Open;

	void Awake()
	{
		s_Open = this;
	}

	public static void OnCunsumePurchageSuccess()
	{
		if (s_Open != null) {
			Destroy(s_Open.gameObject);
			s_Open = null;
		}
	}
}
