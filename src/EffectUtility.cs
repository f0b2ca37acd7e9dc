using UnityEngine;
using static Cute.Toolbox;

/// <summary>Makes the 2D (UI) effects.</summary>
public static class EffectUtility
{
	/// <summary>Puts the effect's object under param.Parent; its asset joins param.UnloadAssetList; its materials are set at once here.</summary>
	public static GameObject CreateEffect2D(Effect2dCreateParam param)
	{
		string path = ResourcesManager.GetAssetTypePath(param.EffectName, Cute.ResourcesManager.AssetLoadPathType.Effect2D, true);
		GameObject effect = NGUITools.AddChild(param.Parent, ResourcesManager.LoadObject<GameObject>(path));
		effect.name = param.EffectName;
		effect.SetActive(param.InitActive);
		if (param.UnloadAssetList != null && !param.UnloadAssetList.Contains(path)) {
			param.UnloadAssetList.Add(path);
		}
		param.MaterialSetEndCallback?.Invoke();
		return effect;
	}
}
