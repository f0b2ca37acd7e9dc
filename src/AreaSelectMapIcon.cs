using System;
using System.Collections.Generic;
using UnityEngine;
using Wizard;

/// <summary>
/// The chapters' icons on the area map, one a released chapter in list order, and the effect
/// that marks the focused one (cleared or not).
/// </summary>
[Serializable]
public class AreaSelectMapIcon
{
	/// <summary>Map distance between the icons of two chapters in turn.</summary>
	private static readonly Vector3 ICON_SPACING = new Vector3(300f, 200f, 0f);

	private readonly List<GameObject> _icons = new List<GameObject>();

	/// <summary>The icon the effect marks, or -1.</summary>
	public int EffectIndex { get; private set; } = -1;
	public StoryChapterData.ChapterClearStatus EffectClearStatus { get; private set; }

	public void Init()
	{
		Term();
	}

	public void SetupMapIcon(List<StoryChapterData> chapterDatas)
	{
		Term();
		foreach (var chapterData in chapterDatas) {
			if (!chapterData.IsReleased) {
				continue;
			}
			var icon = new GameObject("mapicon_" + chapterData.ChapterId);
			icon.transform.localPosition = ICON_SPACING * _icons.Count;
			icon.SetActive(chapterData.IsDisplayMapIcon);
			_icons.Add(icon);
		}
	}

	/// <summary>Where the icon is on the map (isLocal) or in the world.</summary>
	public Vector3 GetMapIconPos(int index, bool isLocal)
	{
		if (index < 0 || index >= _icons.Count) {
			return Vector3.zero;
		}
		return isLocal ? _icons[index].transform.localPosition : _icons[index].transform.position;
	}

	public void SetActiveMapIcon(int index, bool isActive)
	{
		if (index >= 0 && index < _icons.Count) {
			_icons[index].SetActive(isActive);
		}
	}

	public void StartMapIconEffect(StoryChapterData.ChapterClearStatus clearStatus, int index)
	{
		EffectClearStatus = clearStatus;
		EffectIndex = index;
	}

	public void StopMapIconEffect()
	{
		EffectIndex = -1;
	}

	public void UpdateMapIconEffectPos(int index)
	{
		if (EffectIndex >= 0) {
			EffectIndex = index;
		}
	}

	public void Term()
	{
		foreach (var icon in _icons) {
			UnityEngine.Object.Destroy(icon);
		}
		_icons.Clear();
		EffectIndex = -1;
	}
}
