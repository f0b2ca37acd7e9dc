// Stand-in for the game's battle engine (not the real engine): a network battle's manager holds
// the data received from the battle server and what the skills registered to send back.
using System.Collections.Generic;
using Wizard.Battle.View.Vfx;

public abstract class NetworkBattleManagerBase : BattleManagerBase
{
	protected NetworkBattleManagerBase(Wizard.BattleMgr.BattleMgrContentsCreatorBase contentsCreator) : base(contentsCreator)
	{
	}

	public NetworkBattleData networkBattleData { get; } = new NetworkBattleData();
	public RegisterActionManager RegisterActionManager { get; } = new RegisterActionManager();
	public NetworkBattleSetupCardEventBase _networkBattleSetupCardEventBase { get; } = new NetworkBattleSetupCardEventBase();

	/// <summary>The skills given a published active skill count so far.</summary>
	public List<SkillBase> PublishedSkillList { get; } = new List<SkillBase>();

	/// <summary>The vfx of a special win or lose found while recovering, played after the result.</summary>
	public VfxWithLoading _specialWinVfx;

	/// <summary>The white ritual stacks of each player's cards in play, as last registered.</summary>
	public Dictionary<bool, List<int>> InplayWhiteRitualStacks { get; } = new Dictionary<bool, List<int>>();

	public void RegisterInplayWhiteRitualStack(BattlePlayerBase player)
	{
		InplayWhiteRitualStacks[player.IsPlayer] = player.InPlayCards.ConvertAll(c => c.SkillApplyInformation.WhiteRitualCount);
	}
}
