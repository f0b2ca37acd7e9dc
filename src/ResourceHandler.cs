using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Loads assets for the objects of a screen and unloads them all together when the screen goes.</summary>
public class ResourceHandler : MonoBehaviour
{
	private readonly List<string> _loadedList = new List<string>();

	public List<string> LoadedList { get { return _loadedList; } }

	/// <summary>Loads the asset at path, then runs onLoaded.</summary>
	public void Add(string path, Action onLoaded)
	{
		if (!_loadedList.Contains(path)) {
			_loadedList.Add(path);
		}
		StartCoroutine(Cute.Toolbox.ResourcesManager.LoadAssetGroupAsync(new List<string> { path }, onLoaded));
	}

	public void UnloadAll()
	{
		if (_loadedList.Count > 0) {
			Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_loadedList);
			_loadedList.Clear();
		}
	}
}
