// Stand-in for the game's battle engine (not the real engine): touches in a network battle. A tap
// finds the card under it and, while watching, asks for that card's detail.
using UnityEngine;
using Wizard.Battle.View.Vfx;

public class NetworkTouchControl : TouchControl
{
	protected BattleCardBase _hitCard;
	protected BattleCardBase _pressedCard;
	protected BattleCardBase _alertCard;
	protected InputMgr _inputMgr = new InputMgr();

	/// <summary>The touch steps registered so far and the card whose detail is open.</summary>
	public SelectCardProcessor CurrentProcessor { get; private set; }
	public BattleCardBase DetailCard { get; private set; }

	public NetworkTouchControl(BattleManagerBase battleMgr, BattleCamera battleCamera, BackGroundBase backGround) : base(battleMgr)
	{
	}

	protected BattlePlayer BattlePlayer { get { return _battleMgr.BattlePlayer; } }
	protected BattleEnemy BattleEnemy { get { return _battleMgr.BattleEnemy; } }

	protected virtual bool IsFeasibleAttack() { return true; }
	protected virtual bool IsFeasibleEmote() { return true; }
	protected virtual bool IsFeasiblePlayCard() { return true; }
	protected virtual bool IsFeasibleEvol() { return true; }

	public bool CanAttack { get { return IsFeasibleAttack(); } }
	public bool CanEmote { get { return IsFeasibleEmote(); } }
	public bool CanPlayCard { get { return IsFeasiblePlayCard(); } }
	public bool CanEvolve { get { return IsFeasibleEvol(); } }

	protected virtual void StopDraggingArrow() { }

	protected virtual BattleCardBase GetHitCardFromRayCastHit(RaycastHit hit)
	{
		return BattlePlayer.FindCardFromGameObject(hit.collider.gameObject.transform.parent.gameObject);
	}

	protected virtual void WatchChoiceDetail(BattleCardBase hitCard, ParallelVfxPlayer parallelVfx) { }

	protected virtual void HideAlert() { }

	protected virtual bool IsShowingAlert() { return _alertCard != null; }

	protected VfxBase RegisterTouchProcessor(SelectCardProcessor processor)
	{
		return InstantVfx.Create(() => CurrentProcessor = processor);
	}

	protected void StartOpenHandDetail(BattleCardBase card, bool isPressed)
	{
		DetailCard = card;
	}

	/// <summary>A tap on what the ray hit; while watching, the tapped card's detail is asked for.</summary>
	public override void Touch(RaycastHit hit)
	{
		StopDraggingArrow();
		var card = GetHitCardFromRayCastHit(hit);
		var vfx = ParallelVfxPlayer.Create();
		if (GameMgr.GetIns().IsWatchBattle)
		{
			WatchChoiceDetail(card, vfx);
		}
		vfx.Play();
	}
}
