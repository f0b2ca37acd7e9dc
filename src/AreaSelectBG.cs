using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Wizard;

/// <summary>
/// The area map's background: the section's map texture under a root that the screen zooms and
/// moves, the map effect, and dragging the map by hand.
/// </summary>
[Serializable]
public class AreaSelectBG
{
	/// <summary>Timings of a chapter's clear and camera move on the map.</summary>
	public class ExtraData
	{
		public float FirstClearEffectDelayTime;
		public float FirstClearMoveDelayTime;
		public float FirstClearMoveOutDelayTime;
		public float ChapterMoveTime = 1.5f;
	}

	private const float CLEAR_EFFECT_SEC = 1.1f;

	private MonoBehaviour _owner;
	private GameObject _bgRoot;
	private GameObject _bgEffect;
	private readonly List<string> _loadedAssets = new List<string>();
	private bool _isLoadEnd;
	private bool _isDragEnable;
	private Vector3 _lastMousePosition;

	/// <summary>The chapter selected before the last change.</summary>
	public int BeforeChapterId { get; private set; }
	/// <summary>Timings of the selected chapter; null when it has none.</summary>
	public ExtraData ChapterExtraData { get; private set; }
	/// <summary>Timings of the move to the selected chapter; null when it has none.</summary>
	public ExtraData TransitionChapterExtraData { get; private set; }
	/// <summary>The texture shown over the map, by chapter id (0 for none).</summary>
	public int ExtraTextureChapterId { get; private set; }

	public void Init(MonoBehaviour owner)
	{
		_owner = owner;
		GetBGRoot().transform.SetParent(owner.transform, false);
		_isDragEnable = false;
	}

	public GameObject GetBGRoot()
	{
		if (_bgRoot == null) {
			_bgRoot = new GameObject("AreaSelectBGRoot");
			_bgEffect = new GameObject("AreaSelectBGEffect");
			_bgEffect.transform.SetParent(_bgRoot.transform, false);
		}
		return _bgRoot;
	}

	public void LoadBG(StorySectionData sectionData, int? sectionClassId)
	{
		_isLoadEnd = false;
		_loadedAssets.Clear();
		_loadedAssets.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath("bg_story_map_" + sectionData.Id + "_" + (sectionClassId ?? 0), Cute.ResourcesManager.AssetLoadPathType.Background));
		_owner.StartCoroutine(Cute.Toolbox.ResourcesManager.LoadAssetGroupAsync(_loadedAssets, () => _isLoadEnd = true));
	}

	public bool GetLoadEnd()
	{
		return _isLoadEnd;
	}

	public void UnLoadBG()
	{
		Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_loadedAssets);
		_loadedAssets.Clear();
		_isLoadEnd = false;
	}

	public void SetupEnd()
	{
		_bgRoot.SetActive(true);
	}

	public void Term()
	{
		_isDragEnable = false;
		ExtraTextureChapterId = 0;
	}

	public void SetActiveBGEffect(bool isActive)
	{
		_bgEffect.SetActive(isActive);
	}

	public void OnChangeSelectChapter(StoryChapterData chapterData, bool isFirstClear)
	{
		BeforeChapterId = chapterData.ChapterId - 1;
		if (!isFirstClear) {
			ExtraTextureChapterId = 0;
		}
	}

	/// <summary>Plays the map's clear effect; ends when it has played.</summary>
	public IEnumerator SetClearEffect()
	{
		GameMgr.GetIns().GetEffectMgr().StartBuff(EffectMgr.EffectType.CMN_MAP_CHAPTER_1, _bgEffect);
		yield return new WaitForSeconds(CLEAR_EFFECT_SEC);
	}

	public void SetExtraTexture(int chapterId)
	{
		ExtraTextureChapterId = chapterId;
	}

	public void SetBGDragEnable(bool isEnable)
	{
		_isDragEnable = isEnable;
	}

	public bool IsBGDragEnable()
	{
		return _isDragEnable;
	}

	/// <summary>Moves the map with the pressed mouse.</summary>
	public void UpdateBGDrag()
	{
		if (Input.GetMouseButton(0)) {
			Vector3 delta = Input.mousePosition - _lastMousePosition;
			_bgRoot.transform.localPosition += new Vector3(delta.x, delta.y, 0f);
		}
		_lastMousePosition = Input.mousePosition;
	}
}
