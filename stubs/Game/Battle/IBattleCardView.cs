// Stand-in for the game's battle engine (not the real engine): what a card shows on screen.
using System.Collections.Generic;
using UnityEngine;
using Wizard.Battle.View.Vfx;

namespace Wizard.Battle.View
{
	public interface IBattleCardView
	{
		Transform Transform { get; }
		List<int> GetUseCostList(int cost);
		void UpdateCost(List<int> costList, bool a, bool b, bool c, bool d);
		void UpdateOffence(int offence);
		void UpdateLife(int life);
		VfxBase UpdateStackWhiteRitualIconNumber();
	}
}
