using System.Collections.Generic;
using UnityEngine;
using Wizard;

/// <summary>
/// The colosseum screen (ViewScene.Colosseum), opened once the player has entered the colosseum
/// and registered a deck (or comes back to it): the colosseum's name, the stage held and the deck
/// registered; the battle button starts the match with that deck on the matching screen.
/// </summary>
public class ColosseumUI : UIBase
{
	[SerializeField]
	private UILabel _nameLabel;

	[SerializeField]
	private UILabel _stageLabel;

	[SerializeField]
	private UILabel _deckNameLabel;

	[SerializeField]
	private UIButton _battleButton;

	/// <summary>The battle type of each rule that plays a deck.</summary>
	private static readonly Dictionary<ArenaColosseum.eRule, DataMgr.BattleType> BattleTypes = new Dictionary<ArenaColosseum.eRule, DataMgr.BattleType> {
		{ ArenaColosseum.eRule.Normal, DataMgr.BattleType.ColosseumNormal },
		{ ArenaColosseum.eRule.HOF, DataMgr.BattleType.ColosseumHof },
		{ ArenaColosseum.eRule.WindFall, DataMgr.BattleType.ColosseumWindFall },
	};

	public override void onFirstStart()
	{
		ArenaColosseum colosseum = Data.ArenaData.ColosseumData;
		_nameLabel.text = colosseum.Name;
		_stageLabel.text = (colosseum.StageNo != ArenaColosseum.eStageNo.FinalStage ? Data.SystemText.Get("Colosseum_0007", new string[] {
			((int)colosseum.StageNo).ToString()
		}) : Data.SystemText.Get("Colosseum_0008")) + Data.SystemText.Get("Colosseum_0101") + colosseum.NowRoundTimeText;
		// The deck is the one registered on entry; none is held for a two pick rule or after the game restarts.
		bool hasDeck = colosseum.DeckList.Count > 0;
		_deckNameLabel.text = hasDeck ? colosseum.DeckList[0].GetDeckName() : string.Empty;
		_battleButton.isEnabled = hasDeck;
		_battleButton.onClick.Clear();
		_battleButton.onClick.Add(new EventDelegate(OnClickBattleStartButton));
		UIManager.GetInstance().OnReadyViewScene();
	}

	/// <summary>The matching screen reads the battle type, the format and the deck saved as last chosen.</summary>
	private void OnClickBattleStartButton()
	{
		GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE_TRANS);
		ArenaColosseum colosseum = Data.ArenaData.ColosseumData;
		GameMgr.GetIns().GetDataMgr().m_BattleType = BattleTypes[colosseum.Rule];
		Data.CurrentFormat = colosseum.DeckList[0].Format;
		DeckListUtility.DataMgrSaveLastSelectDeckData(colosseum.DeckList[0]);
		UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.RankMatch);
	}
}
