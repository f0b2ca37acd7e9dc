namespace Cute
{
	/// <summary>Scenes that CuteSceneManager can change to; each name is the scene's name.</summary>
	public enum SceneType
	{
		_Splash,
		_Game,
	}
}
