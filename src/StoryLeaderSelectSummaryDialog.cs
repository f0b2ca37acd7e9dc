using System;
using System.Linq;
using UnityEngine;
using Wizard;

/// <summary>
/// Contents of the summary dialog of a chapter with two leaders of one class: the summary and a
/// button for each leader; the first leader is chosen at the start.
/// </summary>
public class StoryLeaderSelectSummaryDialog : MonoBehaviour
{
	[SerializeField]
	private UILabel _summaryLabel;
	[SerializeField]
	private GameObject _leaderRoot;
	[SerializeField]
	private UILabel _leaderTemplate;

	public void SetLeaderSelectSummary(string summary, bool isEnableBattleSkip, bool existsStoryMovie, StoryChapterData chapterData, Action<ClassCharacterMasterData> selectCallback)
	{
		_summaryLabel.text = summary;
		_leaderTemplate.gameObject.SetActive(false);
		var dataMgr = GameMgr.GetIns().GetDataMgr();
		var leaders = chapterData.BattleSettingDatas.Select(x => dataMgr.GetCharaPrmByCharaId(x.PlayerCharaId)).Where(x => x != null).ToList();
		foreach (var leader in leaders) {
			var button = NGUITools.AddChild(_leaderRoot, _leaderTemplate.gameObject);
			button.name = "leader_" + leader.chara_id;
			button.SetActive(true);
			button.GetComponent<UILabel>().text = leader.chara_name;
			var data = leader;
			UIEventListener.Get(button).onClick = _ => selectCallback?.Invoke(data);
		}
		if (leaders.Count > 0) {
			selectCallback?.Invoke(leaders[0]);
		}
	}
}
