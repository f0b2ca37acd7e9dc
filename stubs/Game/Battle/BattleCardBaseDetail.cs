// Stand-in for the game's battle engine (not the real engine): what a card's detail panel asks of
// it: its texts, its evolve and fusion state and the events that take it off the board.
using System;
using System.Linq;
using Wizard.Battle.View.Vfx;

public partial class BattleCardBase
{
	public event Func<BattleCardBase, SkillProcessor, VfxBase> OnDestroy;
	public event Func<BattleCardBase, SkillProcessor, VfxBase> OnBanish;
	public event Func<BattleCardBase, SkillProcessor, VfxBase> OnReturnCard;
	public event Func<BattleCardBase, SkillProcessor, VfxBase> OnMetamorphose;
	public event Func<BattleCardBase, SkillProcessor, VfxBase> OnGetOn;

	public bool AreCanEvolveConditionsFulfilled { get; set; } = true;
	public bool IsFusionable { get; set; }
	public bool IsShowBuffDetail { get; set; }
	public bool IsChoiceEvolutionCardBeforeUpdateBuildInfo { get; set; }
	public bool HasFusionSkill { get { return Skills.Any(s => s is Skill_fusion); } }

	/// <summary>True for a card of the same card id.</summary>
	public bool EquelsID(BattleCardBase other)
	{
		return other != null && CardId == other.CardId;
	}

	/// <summary>An unevolved follower can evolve; with isCheckEp, only while its side has EP (or needs none for it);
	/// with isCheckTurn, only once its side's evolve turn has come and it has evolved none this turn.</summary>
	public bool CanEvolution(bool isCheckEp, bool isCheckTurn)
	{
		var player = SelfBattlePlayer;
		return !IsEvolution && IsUnit
			&& (!isCheckEp || player.Ep > 0 || player.CheckNotConsumeEpCard(this))
			&& (!isCheckTurn || (player.NowTurnEvol && player.EvolveWaitTurnCount == 0));
	}

	public string SkillDescription(SkillProcessor skillProcessor, bool isSkipOption, bool isRobBuff, string divergenceId = "")
	{
		return BaseParameter.SkillDescription;
	}

	public string EvoSkillDescription(SkillProcessor skillProcessor, bool isSkipOption, bool isRobBuff)
	{
		return BaseParameter.EvoSkillDescription;
	}

	/// <summary>The card is destroyed: what its destroy handlers show.</summary>
	public VfxBase Destroy(SkillProcessor skillProcessor)
	{
		var vfx = ParallelVfxPlayer.Create();
		if (OnDestroy != null)
		{
			foreach (Func<BattleCardBase, SkillProcessor, VfxBase> handler in OnDestroy.GetInvocationList())
			{
				vfx.Register(handler(this, skillProcessor));
			}
		}
		return vfx;
	}
}
