// Stand-in for the game's battle engine (not the real engine): what a player tells its views
// (hand, plays, PP and turn end) and the moves that raise it.
using System;
using Wizard.Battle.View.Vfx;

public partial class BattlePlayerBase
{
	public event Action OnAddPlayCardAfterEvent;
	public event Action OnAddHandCardAfterEvent;
	public event Action<BattleCardBase> OnAddBanishAfterEvent;
	public event Action<BattleCardBase> OnAddUniteAfterEvent;
	public event Func<VfxBase> OnAddCemeteryAfterEvent;
	public event Action<int> OnChangePP;
	public event Action<BattleCardBase> OnSpellPlayEvent;
	public event Func<VfxBase> OnTurnEndFinish;

	/// <summary>The PP the player has at most this turn.</summary>
	public int PpTotal { get; private set; }

	/// <summary>How many hand cards could be played when last checked.</summary>
	public int PlayableHandCardCount { get; private set; }

	public int GetCurrentTurnPlayCount()
	{
		return PlayCount;
	}

	public void UpdateHandCardsPlayability(bool isForce)
	{
		PlayableHandCardCount = HandCardList.FindAll(c => c.Cost <= Pp).Count;
	}

	public void AddHandCard(BattleCardBase card)
	{
		HandCardList.Add(card);
		OnAddHandCardAfterEvent?.Invoke();
	}

	/// <summary>Plays a hand card: a unit or amulet goes into play, a spell to the cemetery.</summary>
	public void PlayCard(BattleCardBase card)
	{
		HandCardList.Remove(card);
		PlayCount++;
		if (card.IsSpell)
		{
			SkillInfoCemeterys.Add(card);
			OnSpellPlayEvent?.Invoke(card);
			OnAddCemeteryAfterEvent?.Invoke()?.Play();
			return;
		}
		InPlayCards.Add(card);
		OnAddPlayCardAfterEvent?.Invoke();
	}

	public void AddPpTotal(int add)
	{
		PpTotal += add;
		Pp = PpTotal;
		OnChangePP?.Invoke(PpTotal);
	}

	/// <summary>Ends the turn: the play count starts again.</summary>
	public void TurnEnd()
	{
		PlayCount = 0;
		OnTurnEndFinish?.Invoke()?.Play();
	}
}
