using System;

/// <summary>The reset the screens ask for; onReset runs once the reset has been asked.</summary>
public class SoftwareReset : SoftwareResetBase
{
	public static void exec(Action onReset = null, bool keepAssets = false)
	{
		Cute.Toolbox.SceneManager.ChangeScene(Cute.SceneType._Splash, "", keepAssets);
		if (onReset != null) {
			onReset();
		}
	}
}
