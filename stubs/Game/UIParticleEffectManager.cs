// Stand-in for the game's UI particle effects (not the real ones): nothing is drawn; a group puts a
// blank effect object under its parent and reports its material set at once.
using System.Collections.Generic;
using UnityEngine;

public class UIParticleEffectManager : MonoBehaviour
{
	public static UIParticleEffectManager Instance { get; private set; }

	readonly List<UIParticleEffectGroup> m_Groups = new List<UIParticleEffectGroup>();

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this) Instance = null;
	}

	public UIParticleEffectGroup CreateNewGroup(UITexture texture)
	{
		var group = new UIParticleEffectGroup();
		m_Groups.Add(group);
		return group;
	}

	public void Remove(UIParticleEffectGroup group)
	{
		m_Groups.Remove(group);
	}
}
