using UnityEngine;

/// <summary>Fits the UI camera to the screen; a notched screen leaves part of its width unsafe.</summary>
public class AspectCamera : MonoBehaviour
{
	/// <summary>Share of the screen width that is safe to draw in (1 on a plain screen).</summary>
	public static float SafeAreaRate = 1f;
}
