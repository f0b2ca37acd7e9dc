// Stand-in for the game's battle engine (not the real engine): a card's view holds the numbers it
// was last told to show; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using Wizard.Battle.View;
using Wizard.Battle.View.Vfx;

public class BattleCardView : IBattleCardView
{
	private readonly GameObject _gameObject = new GameObject("BattleCardView");

	public Transform Transform { get { return _gameObject.transform; } }
	public List<int> ShownCost { get; private set; }
	public int ShownOffence { get; private set; }
	public int ShownLife { get; private set; }

	public List<int> GetUseCostList(int cost) { return new List<int> { cost }; }
	public void UpdateCost(List<int> costList, bool a, bool b, bool c, bool d) { ShownCost = costList; }
	public void UpdateOffence(int offence) { ShownOffence = offence; }
	public void UpdateLife(int life) { ShownLife = life; }
	public VfxBase UpdateStackWhiteRitualIconNumber() { return NullVfx.GetInstance(); }
}
