using UnityEngine;

/// <summary>The top bar of a view scene: its title and a back button to backScene.</summary>
public class UIHeader : MonoBehaviour
{
	public string Title { get; private set; }
	public UIManager.ViewScene BackScene { get; private set; }

	private UIManager.ChangeViewSceneParam _backParam;

	public void Initialize(string title, UIManager.ViewScene backScene, UIManager.ChangeViewSceneParam backParam)
	{
		Title = title;
		BackScene = backScene;
		_backParam = backParam;
	}

	public void OnClickBackButton()
	{
		UIManager.GetInstance().ChangeViewScene(BackScene, _backParam);
	}
}
