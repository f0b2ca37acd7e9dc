// Stand-in for the game's battle engine (not the real engine): the battle's shared view parts.
using UnityEngine;
using Wizard.Battle.View.Vfx;

public abstract partial class BattleManagerBase
{
	/// <summary>How many damage numbers have been shown; the newest draws on top.</summary>
	public int DamageCount { get; set; }

	public TouchControl TouchControl { get; set; }

	public VfxMgr VfxMgr { get; } = new VfxMgr();

	/// <summary>Where choice cards are laid out.</summary>
	public GameObject ChoiceCardHolder { get; } = new GameObject("ChoiceCardHolder");

	/// <summary>The dark overlay shown behind a choice.</summary>
	public TweenAlpha SubUIOverLayBG { get; } = new GameObject("SubUIOverLayBG").AddComponent<TweenAlpha>();
}
