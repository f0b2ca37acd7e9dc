// Stand-in for the game's battle engine (not the real engine): a player's turn and evolve state as a
// card detail shows it.
using System.Collections.Generic;
using System.Linq;

public partial class BattlePlayerBase
{
	/// <summary>The cemetery (SkillInfoCemeterys) under the name the card detail and the AI read.</summary>
	public List<BattleCardBase> CemeteryList { get { return SkillInfoCemeterys; } }
	public bool IsSelfTurn { get; set; }
	public bool NowTurnEvol { get; set; }
	public int EvolveWaitTurnCount { get; set; }
	/// <summary>True for the side that goes first.</summary>
	public bool IsFirst { get; set; }
	/// <summary>The EP spent on evolving, and the turn of each evolve.</summary>
	public int UsedEpCount { get; set; }
	public List<int> EvolveTurns { get; } = new List<int>();
	public bool IsShowBuffDetail { get; set; }

	/// <summary>True when the card may evolve without spending EP.</summary>
	public bool CheckNotConsumeEpCard(BattleCardBase card)
	{
		return InPlayCards.Any(c => c.SkillApplyInformation.NotConsumeEpModifierInfoList.Any(b => (b.TargetCard == null || b.TargetCard == card) && b.CheckNotConsumedCard(card)));
	}
}
