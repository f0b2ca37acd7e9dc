// Stand-in for the game's battle engine (not the real engine): the view of an amulet (field) card, with its chant count icon.
using UnityEngine;

public class FieldBattleCardView : BattleCardView
{
	public FieldBattleCardView(BattleCardBase card) : base(card)
	{
	}

	/// <summary>The chant count icon; null until one is made.</summary>
	public GameObject ChantCountIcon { get; set; }
}
