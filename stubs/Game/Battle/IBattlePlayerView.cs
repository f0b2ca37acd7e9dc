// Stand-in for the game's battle engine (not the real engine): what a side shows on screen.
using System.Collections.Generic;
using UnityEngine;
using Wizard.Battle.View;
using Wizard.Battle.View.Vfx;

namespace Wizard.Battle
{
	public interface IBattlePlayerView
	{
		GameObject HandDeck { get; }
		BattlePlayerView.HandCardsView HandView { get; }
		BattlePlayerView.PlayQueueCardsView PlayQueueView { get; }
		bool IsTouchable();
		List<BattleCardBase> GetSelectCardList();
		void SetNotCancelCollider(List<BattleCardBase> cards, bool isNotCancel);
		void ShowChoiceSelectUI(BattleCardBase actCard, IList<BattleCardBase> cards, SkillBase skill, bool isEvolve);
		VfxBase HideCardAttackEffects(IList<BattleCardBase> exceptCards);
	}
}
