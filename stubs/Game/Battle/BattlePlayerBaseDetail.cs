// Stand-in for the game's battle engine (not the real engine): a player's turn and evolve state as a
// card detail shows it.
using System.Collections.Generic;
using System.Linq;

public partial class BattlePlayerBase
{
	public List<BattleCardBase> CemeteryList { get; } = new List<BattleCardBase>();
	public bool IsSelfTurn { get; set; }
	public bool NowTurnEvol { get; set; }
	public int EvolveWaitTurnCount { get; set; }
	public bool IsShowBuffDetail { get; set; }

	/// <summary>True when the card may evolve without spending EP.</summary>
	public bool CheckNotConsumeEpCard(BattleCardBase card)
	{
		return InPlayCards.Any(c => c.SkillApplyInformation.NotConsumeEpModifierInfoList.Any(b => (b.TargetCard == null || b.TargetCard == card) && b.CheckNotConsumedCard(card)));
	}
}
