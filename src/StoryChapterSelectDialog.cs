using System;
using UnityEngine;
using Wizard;

/// <summary>
/// Contents of the sub-chapter selection dialog: a button for each sub-chapter (titled from the
/// summary) and a "read all" button.
/// </summary>
public class StoryChapterSelectDialog : MonoBehaviour
{
	[SerializeField]
	private GameObject _buttonRoot;
	[SerializeField]
	private UILabel _buttonTemplate;
	[SerializeField]
	private UILabel _allReadButton;

	public void Initialize(ScenarioSummary scenarioSummary, StoryChapterData chapterData, Action<StoryChapterData.SubChapterData> selectCallback, Action allReadCallback)
	{
		_buttonTemplate.gameObject.SetActive(false);
		foreach (var subChapter in chapterData.SubChapterDatas) {
			var button = NGUITools.AddChild(_buttonRoot, _buttonTemplate.gameObject);
			button.name = "subchapter_" + subChapter.SubChapterId;
			button.SetActive(true);
			button.GetComponent<UILabel>().text = scenarioSummary.GetData(chapterData.ChapterId, subChapter.SubChapterId).Title;
			var data = subChapter;
			UIEventListener.Get(button).onClick = _ => selectCallback?.Invoke(data);
		}
		UIEventListener.Get(_allReadButton.gameObject).onClick = _ => allReadCallback?.Invoke();
	}
}
