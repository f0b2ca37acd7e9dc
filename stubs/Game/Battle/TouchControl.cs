// Stand-in for the game's battle engine (not the real engine): a player's touches in battle. A tap
// on a hand card picks it and a tap on the player's field then plays it; a tap on a follower in
// play picks it and a tap on an enemy follower or the enemy leader then attacks with it. Any other
// tap lets go of the card picked. A tap on a card (the player's in hand or in play, the enemy's in
// play) that is not a move opens its detail in the battle's detail panel, and any tap closes the
// detail shown before. A touch step (evolve, fusion) runs as it is registered. Dragging and long
// presses are not stood in for.
using System.Linq;
using UnityEngine;
using Wizard.Battle.Touch;

public class TouchControl
{
	protected readonly BattleManagerBase _battleMgr;

	/// <summary>How many times a card selection was cancelled.</summary>
	public int SelectCancelCount { get; private set; }

	/// <summary>The touch step registered last.</summary>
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
		processor.Process();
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
		var detail = _battleMgr.DetailMgr == null ? null : _battleMgr.DetailMgr.DetailPanelControl;
		if (detail != null && detail.IsShow)
		{
			detail.Hide();
		}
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
		var card = me.FindCardFromGameObject(root) ?? (foeCard != null && !foeCard.IsClass ? foeCard : null);
		if (card == null || card == picked || !(card.IsInHand || card.IsInplay))
		{
			return;
		}
		PickedCard = card.SelfBattlePlayer == me ? card : null;
		if (detail != null)
		{
			detail.Show(_battleMgr, _battleMgr.OperateMgr, card, DetailPanelControl.ShowRequest.NORMAL);
		}
	}
}
