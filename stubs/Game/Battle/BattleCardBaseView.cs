// Stand-in for the game's battle engine (not the real engine): a card's cost in hand, its buffs
// and its loaded art.
using Wizard.Battle.Resource;
using Wizard.Battle.View.Vfx;

public partial class BattleCardBase
{
	/// <summary>How a card left play, for its effects.</summary>
	public class DeathTypeInformation
	{
	}

	/// <summary>What changed in a card's numbers, for its effects.</summary>
	public class ParameterChangeInformation
	{
	}

	public int BaseCost { get { return BaseParameter.Cost; } }

	/// <summary>True for a card offered as an evolved form in a choice.</summary>
	public bool IsChoiceEvolutionCard { get; set; }

	public IBattleResourceMgr ResourceMgr { get; } = new BattleResourceMgr();

	public int GetCurrentAtkBuff() { return Atk - BaseParameter.Atk; }

	public int GetCurrentLifeBuff() { return Life - BaseParameter.Life; }

	/// <summary>Shows the card's current cost on its view.</summary>
	public VfxBase CalcHandCost(bool isForce)
	{
		return InstantVfx.Create(() => BattleCardView.UpdateCost(BattleCardView.GetUseCostList(Cost), false, false, false, false));
	}

	public VfxBase LoadResource()
	{
		return InstantVfx.Create(() => ((BattleCardView)BattleCardView).IsLoadResorces = true);
	}
}
