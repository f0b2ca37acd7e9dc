// Stand-in for the game's battle engine (not the real engine): a player's zones, counts and the
// moves that skills ask of it.
using System.Collections.Generic;
using Wizard.Battle.View.Vfx;

public partial class BattlePlayerBase
{
	public enum CARD_MANAGEMENT
	{
		DESTROY,
		BANISH,
		RETURN,
		UNITE,
	}

	public BattleManagerBase BattleMgr { get; set; }
	public BattlePlayerBase Opponent { get; set; }
	public bool IsPlayer { get; set; }
	public ClassBattleCardBase Class { get; set; }
	public List<BattleCardBase> DeckCardList { get; } = new List<BattleCardBase>();
	public List<BattleCardBase> HandCardList { get; } = new List<BattleCardBase>();
	public List<BattleCardBase> InPlayCards { get; } = new List<BattleCardBase>();
	public List<BattleCardBase> SkillInfoCemeterys { get; } = new List<BattleCardBase>();
	public List<BattleCardBase> BanishedCards { get; } = new List<BattleCardBase>();
	public int cardTotalNum { get; private set; }
	public int RallyCount { get; private set; }
	public int PlayCount { get; set; }
	public int Pp { get; set; }
	public int Ep { get; set; }
	public int DeckChangeEventCount { get; private set; }

	/// <summary>Makes the card of this id with the next index; it is in no zone yet.</summary>
	public BattleCardBase CreateNextIndexCard(int cardId)
	{
		var prm = CardBasePrm.Get(cardId);
		var index = cardTotalNum++;
		return prm.CharType == CardBasePrm.CharaType.CLASS ? new ClassBattleCardBase(prm, this, index) : new BattleCardBase(prm, this, index);
	}

	public static List<BattleCardBase> ConvertToSkillInfoCollection(List<BattleCardBase> cards)
	{
		return new List<BattleCardBase>(cards);
	}

	public VfxBase CardManagement(BattleCardBase card, SkillProcessor skillProcessor, CARD_MANAGEMENT type, bool usedRandom, object a = null, object b = null, SkillBase skill = null, object c = null, bool isOpen = false)
	{
		var wasInplay = card.IsInplay;
		DeckCardList.Remove(card);
		HandCardList.Remove(card);
		InPlayCards.Remove(card);
		switch (type)
		{
			case CARD_MANAGEMENT.DESTROY:
				card.IsDead = true;
				SkillInfoCemeterys.Add(card);
				return card.Destroy(skillProcessor);
			case CARD_MANAGEMENT.BANISH:
				card.IsDead = wasInplay;
				card.DeathTypeInfo.BanishDestroy = true;
				BanishedCards.Add(card);
				break;
			case CARD_MANAGEMENT.RETURN:
				HandCardList.Add(card);
				break;
		}
		return NullVfx.GetInstance();
	}

	public VfxBase UpdateHandCardsCost(bool isForce)
	{
		return NullVfx.GetInstance();
	}

	public void CallOnChangeDeckAfterEvent(int beforeDeckCardCount, SkillProcessor skillProcessor, List<BattleCardBase> cards)
	{
		DeckChangeEventCount++;
	}

	public void AddRallyCount(int add)
	{
		RallyCount += add;
	}

	/// <summary>The card becomes the card of this id, in the same place and with the same index.</summary>
	public VfxBase Metamorphose(BattleCardBase card, int cardId)
	{
		var newCard = new BattleCardBase(CardBasePrm.Get(cardId), this, card.Index);
		foreach (var zone in new[] { DeckCardList, HandCardList, InPlayCards })
		{
			var index = zone.IndexOf(card);
			if (index >= 0)
			{
				zone[index] = newCard;
			}
		}
		card.MetamorphoseCard = newCard;
		return NullVfx.GetInstance();
	}
}
