// Stand-in for the game's battle engine (not the real engine): a side's view remembers what it was
// asked to show; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard.Battle;
using Wizard.Battle.View;
using Wizard.Battle.View.Vfx;

public partial class BattlePlayerView : BattlePlayerViewBase, IBattlePlayerView
{
	/// <summary>The hand; cards hidden from it leave a gap.</summary>
	public class HandCardsView
	{
		public List<IBattleCardView> HiddenCards { get; } = new List<IBattleCardView>();

		public void UnhideCardFromView(IBattleCardView view)
		{
			HiddenCards.Remove(view);
		}
	}

	/// <summary>The cards waiting to be played.</summary>
	public class PlayQueueCardsView
	{
		public List<IBattleCardView> Cards { get; } = new List<IBattleCardView>();

		public void ForceRemoveCardFromView(IBattleCardView view)
		{
			Cards.Remove(view);
		}
	}

	/// <summary>The title and lines of the info panel shown last.</summary>
	public static List<string> ShownInfoPanel { get; private set; }

	public static void CreateInfoPanel(string titleId, List<string> info, System.Action onClose)
	{
		ShownInfoPanel = new List<string> { titleId }.Concat(info).ToList();
	}

	public GameObject HandDeck { get; } = new GameObject("HandDeck");
	public HandCardsView HandView { get; } = new HandCardsView();
	public PlayQueueCardsView PlayQueueView { get; } = new PlayQueueCardsView();
	public bool Touchable { get; set; } = true;
	public bool IsSelecting { get; set; }
	public List<BattleCardBase> SelectCardList { get; } = new List<BattleCardBase>();
	public List<BattleCardBase> NotCancelCards { get; } = new List<BattleCardBase>();
	public List<BattleCardBase> ChoiceCards { get; private set; }
	public List<BattleCardBase> AttackEffectShownExcept { get; private set; }

	public bool IsTouchable() { return Touchable; }
	public List<BattleCardBase> GetSelectCardList() { return SelectCardList; }

	public void SetNotCancelCollider(List<BattleCardBase> cards, bool isNotCancel)
	{
		NotCancelCards.Clear();
		if (isNotCancel) NotCancelCards.AddRange(cards);
	}

	public void ShowChoiceSelectUI(BattleCardBase actCard, IList<BattleCardBase> cards, SkillBase skill, bool isEvolve)
	{
		ChoiceCards = cards.ToList();
	}

	public VfxBase HideCardAttackEffects(IList<BattleCardBase> exceptCards)
	{
		return InstantVfx.Create(() => AttackEffectShownExcept = exceptCards.ToList());
	}
}
