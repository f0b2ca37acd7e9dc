using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard;

/// <summary>
/// Panel of the chapter selection that shows the reward for clearing the focused chapter; it
/// shows only while that chapter has an uncleared reward.
/// </summary>
public class AreaSelInfo : MonoBehaviour
{
	private const float X_IN = 0f;
	private const float X_OUT = -600f;

	[SerializeField]
	private GameObject _presentRoot;
	[SerializeField]
	private UILabel _presentLabel;

	private bool _isLoadEnd;

	/// <summary>Loads the reward icons of the chapters; GetLoadEnd turns true once done.</summary>
	public void LoadClearPresent(IEnumerable<StoryChapterData> chapterDatas)
	{
		_isLoadEnd = false;
		StartCoroutine(Cute.Toolbox.ResourcesManager.LoadAssetGroupAsync(new List<string>(), () => _isLoadEnd = true));
	}

	public bool GetLoadEnd()
	{
		return _isLoadEnd;
	}

	public void SetClearPresent(StoryChapterData chapterData)
	{
		bool hasPresent = chapterData != null && !chapterData.IsCleared && chapterData.Rewards.Length > 0;
		_presentRoot.SetActive(hasPresent);
		_presentLabel.text = hasPresent ? string.Join(",", chapterData.Rewards.Select(x => x.RewardId + "x" + x.Num)) : "";
	}

	public void ReleaseClearPresent()
	{
		_isLoadEnd = false;
	}

	/// <summary>Slides the panel onto or off the screen.</summary>
	public void MoveToScreen(bool isIn, bool isImmediate)
	{
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "x", isIn ? X_IN : X_OUT, "time", isImmediate ? 0f : 0.5f));
	}
}
