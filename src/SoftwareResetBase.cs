using Cute;
using UnityEngine;

/// <summary>Takes the game back to its first scene, as after a restart.</summary>
public class SoftwareResetBase
{
	public static void SoftwareReset()
	{
		Debug.Log("SoftwareReset");
		Toolbox.SceneManager.ChangeScene(SceneType._Splash, "");
	}
}
