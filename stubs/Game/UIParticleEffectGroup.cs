// Stand-in for the game's UI particle effects (not the real ones): see UIParticleEffectManager.
using UnityEngine;

public class UIParticleEffectGroup
{
	public void StartEffect(Effect2dCreateParam param)
	{
		var effect = new GameObject(param.EffectName);
		effect.transform.SetParent(param.Parent.transform, false);
		effect.SetActive(param.InitActive);
		if (param.MaterialSetEndCallback != null) param.MaterialSetEndCallback();
	}
}
