// Stand-in for the game's battle engine (not the real engine): a side of the battle with its view.
using System.Linq;
using UnityEngine;
using Wizard.Battle;
using Wizard.Battle.View;

public class BattlePlayer : BattlePlayerBase
{
	public BattlePlayer()
	{
		PlayerBattleView = new BattlePlayerView();
		new GameObject("FieldCollider").AddComponent<BoxCollider>().transform.SetParent(Field.transform, false);
	}

	public BattlePlayerView PlayerBattleView { get; private set; }

	/// <summary>Where the side's card views are put.</summary>
	public GameObject Field { get; } = new GameObject("Field");

	public IBattlePlayerView BattleView { get { return PlayerBattleView; } }

	/// <summary>The player's card in the deck, hand or play whose view is that object; null when none.</summary>
	public BattleCardBase FindCardFromGameObject(GameObject gameObject)
	{
		return DeckCardList.Concat(HandCardList).Concat(InPlayCards).FirstOrDefault(c => c.BattleCardView.GameObject == gameObject);
	}
}
