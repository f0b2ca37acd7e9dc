// Stand-in for the game's battle engine (not the real engine): network battle helpers that skills hook.
using System.Collections.Generic;
using Wizard.Battle.View.Vfx;

public static class NetworkBattleGenericTool
{
	/// <summary>At skill end, adds the skill's targets to the received unapproved list.</summary>
	public static VfxBase Event_SetupPlayerUnapprovedAddEvent(SkillBase skill, List<BattleCardBase> targets, SkillConditionCheckerOption option, SkillProcessor skillProcessor)
	{
		var mgr = (NetworkBattleManagerBase)BattleManagerBase.GetIns();
		foreach (var card in targets)
		{
			mgr.networkBattleData.GetReceiveData().unapprovedList.Add(new CardDataModel { Index = card.Index, publishedActiveSkillCount = skill.PublishedActiveSkillCount });
		}
		return NullVfx.GetInstance();
	}

	/// <summary>The entry to check for the targets; advances the stable random numbers once.</summary>
	public static CardDataModel MakeRegisterLotAndRandomAdvance(SkillBase skill, List<BattleCardBase> targets, SkillConditionCheckerOption option)
	{
		BattleManagerBase.GetIns().StableRandom(1);
		return new CardDataModel { Index = targets[0].Index, publishedActiveSkillCount = skill.PublishedActiveSkillCount };
	}
}
