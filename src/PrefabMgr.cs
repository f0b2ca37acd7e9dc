using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads prefabs by resource path once and keeps them, so Get and CreateIns reuse the loaded one.
/// </summary>
public class PrefabMgr
{
	private readonly Dictionary<string, GameObject> m_Prefabs = new Dictionary<string, GameObject>();

	public void Load(string path)
	{
		if (!m_Prefabs.ContainsKey(path)) {
			m_Prefabs[path] = Resources.Load(path) as GameObject;
		}
	}

	/// <summary>The loaded prefab, or null when Load was not called for path.</summary>
	public GameObject Get(string path)
	{
		GameObject prefab;
		m_Prefabs.TryGetValue(path, out prefab);
		return prefab;
	}

	public GameObject CreateIns(string path)
	{
		return Object.Instantiate(Get(path));
	}
}
