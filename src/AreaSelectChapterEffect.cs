using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard;

/// <summary>The effect that the focused chapter shows over the area map, one at a time.</summary>
public class AreaSelectChapterEffect
{
	private MonoBehaviour _owner;
	private Transform _parent;
	private readonly List<string> _loadedAssets = new List<string>();
	private bool _isLoadEnd;
	private string _playingEffectPath;
	private GameObject _playingEffect;

	public void Init(MonoBehaviour owner, Transform parent)
	{
		_owner = owner;
		_parent = parent;
	}

	/// <summary>Loads the effects the chapters name; chapters without one are skipped.</summary>
	public void LoadEffect(IEnumerable<StoryChapterData> chapterDatas)
	{
		_isLoadEnd = false;
		_loadedAssets.Clear();
		_loadedAssets.AddRange(chapterDatas.Select(x => x.ChapterEffectPath).Where(x => !string.IsNullOrEmpty(x)).Distinct()
			.Select(x => Cute.Toolbox.ResourcesManager.GetAssetTypePath(x, Cute.ResourcesManager.AssetLoadPathType.Effect2D)));
		_owner.StartCoroutine(Cute.Toolbox.ResourcesManager.LoadAssetGroupAsync(_loadedAssets, () => _isLoadEnd = true));
	}

	public bool GetLoadEnd()
	{
		return _isLoadEnd;
	}

	/// <summary>The path of the effect playing, or null.</summary>
	public string GetPlayingEffect()
	{
		return _playingEffectPath;
	}

	/// <summary>Plays the chapter's effect at position; an empty path plays nothing.</summary>
	public void PlayEffect(string effectPath, Vector3 position)
	{
		if (string.IsNullOrEmpty(effectPath)) {
			return;
		}
		_playingEffectPath = effectPath;
		_playingEffect = new GameObject(effectPath);
		_playingEffect.transform.SetParent(_parent, false);
		_playingEffect.transform.localPosition = position;
	}

	public void StopEffect()
	{
		if (_playingEffect != null) {
			Object.Destroy(_playingEffect);
		}
		_playingEffect = null;
		_playingEffectPath = null;
	}

	public void UnLoadEffect()
	{
		Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_loadedAssets);
		_loadedAssets.Clear();
	}

	public void Term()
	{
		StopEffect();
	}
}
