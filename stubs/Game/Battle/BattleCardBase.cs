// Stand-in for the game's battle engine (not the real engine): a card in a battle holds its
// numbers, its zone (through its player's lists), its buffs and the skills built from its card
// parameters.
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle;
using Wizard.Battle.View;
using Wizard.Battle.View.Vfx;

public partial class BattleCardBase : IReadOnlyBattleCardInfo
{
	public delegate VfxBase LoseSkillEvent(SkillBase loseSkill, SkillProcessor skillProcessor, BattleCardBase card);

	/// <summary>Called once when the card loses its skills, then cleared.</summary>
	public event LoseSkillEvent OnLoseSkillOneTime;

	public BattleCardBase(Wizard.CardParameter baseParameter, BattlePlayerBase selfBattlePlayer, int index)
	{
		BaseParameter = baseParameter;
		SelfBattlePlayer = (BattlePlayer)selfBattlePlayer;
		Index = index;
		Atk = baseParameter.Atk;
		Life = baseParameter.Life;
		Cost = baseParameter.Cost;
		SkillApplyInformation = new SkillApplyInformation(this);
		BattleCardView = IsField ? new FieldBattleCardView(this) : new BattleCardView(this);
		Skills = new SkillCollectionBase();
		foreach (var buildInfo in baseParameter.SkillBuildInfos)
		{
			Skills.Add(SkillCreator.Create(new SkillParameter(this, selfBattlePlayer, selfBattlePlayer.Opponent, null, buildInfo)));
		}
		foreach (var skill in Skills)
		{
			skill.SkillCreateEnd();
		}
	}

	/// <summary>A card of no player, with only the numbers set on it (for the AI's simulation).</summary>
	public BattleCardBase()
	{
		BaseParameter = new Wizard.CardParameter();
		SkillApplyInformation = new SkillApplyInformation(this);
		Skills = new SkillCollectionBase();
	}

	public Wizard.CardParameter BaseParameter { get; private set; }
	public int CardId { get { return BaseParameter.CardId; } set { BaseParameter.CardId = value; } }
	public SkillApplyInformation SkillApplyInformation { get; private set; }
	public SkillCollectionBase Skills { get; private set; }
	public IBattleCardView BattleCardView { get; set; }
	public BattlePlayer SelfBattlePlayer { get; private set; }
	public BattlePlayerBase OpponentBattlePlayer { get { return SelfBattlePlayer.Opponent; } }
	public int Index { get; set; }
	public int Atk { get; set; }
	public int Life { get; set; }
	public int Cost { get; set; }
	public int ChantCount { get; set; }
	public int AttackableCount { get; set; }
	public int MaxAttackableCount { get; set; } = 1;
	public bool IsEvolution { get; set; }
	public bool IsReanimate { get; set; }
	public bool HasSpellCharge { get; set; }
	public bool IsPreviousTurnAttacked { get; set; }
	public bool IsDead { get; set; }
	public bool IsDestroyedBySkill { get; private set; }
	public DeathTypeInfo DeathTypeInfo { get; } = new DeathTypeInfo();
	public BattleCardBase MetamorphoseCard { get; set; }
	public List<BuffInfo> BuffInfoList { get; } = new List<BuffInfo>();

	public bool IsPlayer { get { return SelfBattlePlayer.IsPlayer; } }
	public bool IsUnit
	{
		get { return BaseParameter.CharType == CardBasePrm.CharaType.UNIT; }
		set { BaseParameter.CharType = value ? CardBasePrm.CharaType.UNIT : CardBasePrm.CharaType.SPELL; }
	}
	public bool IsClass { get { return BaseParameter.CharType == CardBasePrm.CharaType.CLASS; } }
	public bool IsSpell { get { return BaseParameter.CharType == CardBasePrm.CharaType.SPELL; } }
	public bool IsChantField { get { return BaseParameter.CharType == CardBasePrm.CharaType.CHANT_FIELD; } }
	public bool IsField
	{
		get { return IsChantField || BaseParameter.CharType == CardBasePrm.CharaType.FIELD; }
		set { BaseParameter.CharType = value ? CardBasePrm.CharaType.FIELD : CardBasePrm.CharaType.UNIT; }
	}
	public bool IsInplay { get { return SelfBattlePlayer.InPlayCards.Contains(this); } }
	public bool IsInHand { get { return SelfBattlePlayer.HandCardList.Contains(this); } }
	public bool IsInDeck { get { return SelfBattlePlayer.DeckCardList.Contains(this); } }
	public bool HasSuperSkyboundArt { get { return BaseParameter.SkillBuildInfos.Any(b => b._timing == "super_skybound_art"); } }
	public bool HasUnionBurst { get { return BaseParameter.SkillBuildInfos.Any(b => b._timing == "union_burst"); } }
	public bool HasSkillStackWhiteRitual { get { return Skills.Any(s => s is Skill_stack_white_ritual); } }

	public bool IsTribe(CardBasePrm.TribeType tribe)
	{
		return BaseParameter.Tribes.Contains(tribe);
	}

	public void FlagCardAsDestroyedBySkill()
	{
		IsDestroyedBySkill = true;
	}

	public void AddBuffInfo(BuffInfo buffInfo)
	{
		BuffInfoList.Add(buffInfo);
	}

	public void RemoveBuffInfo(BuffInfo buffInfo)
	{
		BuffInfoList.Remove(buffInfo);
	}

	/// <summary>The card loses its own skills (they no longer run) and what skills gave it: each lose handler runs once.</summary>
	public VfxBase LoseSkill(SkillBase loseSkill, SkillProcessor skillProcessor)
	{
		Skills = new SkillCollectionBase();
		var handlers = OnLoseSkillOneTime;
		OnLoseSkillOneTime = null;
		var vfx = ParallelVfxPlayer.Create();
		if (handlers != null)
		{
			foreach (LoseSkillEvent handler in handlers.GetInvocationList())
			{
				vfx.Register(handler(loseSkill, skillProcessor, this));
			}
		}
		return vfx;
	}
}
