// Stand-in for the game's battle engine (not the real engine): a card's view holds the numbers it
// was last told to show; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using Wizard.Battle.View;
using Wizard.Battle.View.Vfx;

public class BattleCardView : IBattleCardView
{
	private readonly GameObject _gameObject = new GameObject("BattleCardView");
	private readonly CardTemplate _cardTemplate;

	public BattleCardView(BattleCardBase card)
	{
		CardInfo = card;
		if (card.SelfBattlePlayer != null)
		{
			_gameObject.transform.SetParent(card.SelfBattlePlayer.Field.transform, false);
		}
		_cardTemplate = _gameObject.AddComponent<CardTemplate>();
		_cardTemplate.CardWrapObjTemp.transform.SetParent(_gameObject.transform, false);
		_cardTemplate.CardNormalTemp.transform.SetParent(_cardTemplate.CardWrapObjTemp.transform, false);
		new GameObject("Collider").AddComponent<BoxCollider>().transform.SetParent(_gameObject.transform, false);
	}

	public BattleCardBase CardInfo { get; private set; }
	public GameObject GameObject { get { return _gameObject; } }
	public Transform Transform { get { return _gameObject.transform; } }
	public GameObject CardWrapObject { get { return _cardTemplate.CardWrapObjTemp; } }
	public CardTemplate CardTemplate { get { return _cardTemplate; } }
	public float OriginalRootYPosition { get; set; }
	public bool IsLoadResorces { get; set; }
	public List<int> ShownCost { get; private set; }
	public int ShownOffence { get; private set; }
	public int ShownLife { get; private set; }
	public int ShownWhiteRitualCount { get; private set; }

	public GameObject GetCardMeshGameObject() { return _cardTemplate.CardNormalTemp; }
	public List<int> GetUseCostList(int cost) { return new List<int> { cost }; }
	public void UpdateCost(List<int> costList, bool a, bool b, bool c, bool d) { ShownCost = costList; }
	public void UpdateOffence(int offence) { ShownOffence = offence; }
	public void UpdateLife(int life) { ShownLife = life; }

	public void UpdateParameterView(int atk, int life, int cost, string cardName, bool isInplay, bool playEffect)
	{
		ShownOffence = atk;
		ShownLife = life;
		ShownCost = GetUseCostList(cost);
	}

	/// <summary>Shows the card's white ritual stacks on its icon.</summary>
	/// <summary>True once the view was told the card has no attacks left this turn.</summary>
	public bool IsAttackFinishedShown { get; private set; }

	public VfxBase ShowAttackFinished()
	{
		return InstantVfx.Create(() => IsAttackFinishedShown = true);
	}

	public VfxBase UpdateStackWhiteRitualIconNumber()
	{
		return InstantVfx.Create(() => ShownWhiteRitualCount = CardInfo.SkillApplyInformation.WhiteRitualCount);
	}
}
