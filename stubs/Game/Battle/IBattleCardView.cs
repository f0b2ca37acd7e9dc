// Stand-in for the game's battle engine (not the real engine): what a card shows on screen.
using System.Collections.Generic;
using UnityEngine;
using Wizard.Battle.View.Vfx;

namespace Wizard.Battle.View
{
	public interface IBattleCardView
	{
		BattleCardBase CardInfo { get; }
		GameObject GameObject { get; }
		Transform Transform { get; }
		GameObject CardWrapObject { get; }
		CardTemplate CardTemplate { get; }
		float OriginalRootYPosition { get; }
		bool IsLoadResorces { get; }
		GameObject GetCardMeshGameObject();
		void UpdateParameterView(int atk, int life, int cost, string cardName, bool isInplay, bool playEffect);
		List<int> GetUseCostList(int cost);
		VfxBase ShowAttackFinished();
		void UpdateCost(List<int> costList, bool a, bool b, bool c, bool d);
		void UpdateOffence(int offence);
		void UpdateLife(int life);
		VfxBase UpdateStackWhiteRitualIconNumber();
	}
}
