using UnityEngine;

namespace Cute
{
	/// <summary>
	/// Boot scene object that builds the save data, asset, quality and scene managers and then
	/// registers itself in Toolbox, which is what BootApp and BootNetwork wait for.
	/// </summary>
	public class BootSystem : MonoBehaviour
	{
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
			Toolbox.SavedataManager = new SavedataManager();
			Toolbox.AssetManager = new AssetManager();
			Toolbox.ResourcesManager = new ResourcesManager();
			Toolbox.QualityManager = new QualityManager();
			Toolbox.SceneManager = new CuteSceneManager();
			Toolbox.ServerListManager = new ServerListManager();
			Toolbox.DeviceManager = new DeviceManager();
			Toolbox.BootSystem = this;
		}
	}
}
