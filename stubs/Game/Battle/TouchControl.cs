// Stand-in for the game's battle engine (not the real engine): a player's touches in battle. A tap
// on a hand card picks it and a tap on the player's field then plays it; a tap on a follower in
// play picks it and a tap on an enemy follower or the enemy leader then attacks with it. Any other
// tap lets go of the card picked. Dragging is not stood in for.
using System.Linq;
using UnityEngine;
using Wizard.Battle.Touch;

public class TouchControl
{
	protected readonly BattleManagerBase _battleMgr;

	/// <summary>How many times a card selection was cancelled.</summary>
	public int SelectCancelCount { get; private set; }

	/// <summary>The step that takes the next touches; null when none.</summary>
	public SimpleProcessorBase CurrentProcessor { get; private set; }

	/// <summary>The card picked by the last tap, waiting for its target; null when none.</summary>
	public BattleCardBase PickedCard { get; private set; }

	public TouchControl(BattleManagerBase battleMgr)
	{
		_battleMgr = battleMgr;
	}

	public void SelectCancelActCard()
	{
		SelectCancelCount++;
		PickedCard = null;
	}

	public void RegisterTouchProcessor(SimpleProcessorBase processor)
	{
		CurrentProcessor = processor;
	}

	public SimpleProcessorBase CreateEvolutionSimpleProcessor(BattleCardBase card)
	{
		return new EvolutionSimpleProcessor(_battleMgr, card);
	}

	/// <summary>A tap on what the ray hit (a card's or a field's collider).</summary>
	public virtual void Touch(RaycastHit hit)
	{
		var me = _battleMgr.BattlePlayer;
		var foe = _battleMgr.BattleEnemy;
		var root = hit.collider.gameObject.transform.parent.gameObject;
		var picked = PickedCard;
		PickedCard = null;
		if (picked != null && picked.IsInHand && root == me.Field && _battleMgr.CanPlay(picked))
		{
			_battleMgr.PlayHandCard(picked);
			return;
		}
		var foeCard = foe.ClassAndInPlayCardList.FirstOrDefault(c => c.BattleCardView.GameObject == root);
		if (picked != null && foeCard != null && _battleMgr.CanAttack(picked, foeCard))
		{
			_battleMgr.Attack(picked, foeCard);
			return;
		}
		var card = me.FindCardFromGameObject(root);
		if (card != null && (card.IsInHand || card.IsInplay) && card != picked)
		{
			PickedCard = card;
		}
	}
}
