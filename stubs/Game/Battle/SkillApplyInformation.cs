// Stand-in for the game's battle engine (not the real engine): the abilities and counts that
// skills have given a card. Each Give adds one grant, each Deprive takes one back.
using System.Collections.Generic;
using System.Linq;
using Ram2;
using Wizard.Battle.View.Vfx;

public partial class SkillApplyInformation
{
	private readonly BattleCardBase _card;
	private readonly Dictionary<string, int> _grants = new Dictionary<string, int>();

	public SkillApplyInformation(BattleCardBase card)
	{
		_card = card;
	}

	/// <summary>How many grants of this ability (with this type) the card holds now.</summary>
	public int GrantCount(string ability)
	{
		int count;
		return _grants.TryGetValue(ability, out count) ? count : 0;
	}

	private VfxBase Give(string ability)
	{
		_grants[ability] = GrantCount(ability) + 1;
		return NullVfx.GetInstance();
	}

	private VfxBase Deprive(string ability)
	{
		if (GrantCount(ability) > 0)
		{
			_grants[ability] = GrantCount(ability) - 1;
		}
		return NullVfx.GetInstance();
	}

	private bool Has(string ability) { return _grants.Any(g => g.Value > 0 && (g.Key == ability || g.Key.StartsWith(ability + ":"))); }

	public bool IsQuick { get { return Has("quick"); } }
	public bool IsRush { get { return Has("rush"); } }
	public bool IsSneak { get { return Has("sneak"); } }
	public bool IsKiller { get { return Has("killer"); } }
	public bool IsGuard { get { return Has("guard"); } }
	public bool IsDrain { get { return Has("drain"); } }
	public bool IsIndestructible { get { return Has("indestructible"); } }
	public bool IsBanishByDestroy { get { return Has("remove_by_destroy"); } }
	public bool IsRemoveByBanish { get { return Has("remove_by_banish"); } }
	public bool IsRandomAttack { get { return Has("random_attack"); } }
	public bool IsAttractSkillTarget { get { return Has("attract_skill_target"); } }
	public bool IsNotBeAttacked { get { return Has("not_be_attacked"); } }
	public bool IsUntouchable { get { return Has("untouchable"); } }

	public VfxBase GiveQuick() { return Give("quick"); }
	public VfxBase DepriveQuick() { return Deprive("quick"); }
	public VfxBase ForceDepriveQuick() { return Deprive("quick"); }
	public VfxBase GiveRush() { return Give("rush"); }
	public VfxBase DepriveRush() { return Deprive("rush"); }
	public VfxBase ForceDepriveRush() { return Deprive("rush"); }
	public VfxBase GiveSneak() { return Give("sneak"); }
	public VfxBase DepriveSneak() { return Deprive("sneak"); }
	public VfxBase ForceDepriveSneak() { return Deprive("sneak"); }
	public VfxBase GiveKiller() { return Give("killer"); }
	public VfxBase DepriveKiller() { return Deprive("killer"); }
	public VfxBase ForceDepriveKiller() { return Deprive("killer"); }
	public VfxBase GiveNotBeAttacked() { return Give("not_be_attacked"); }
	public VfxBase DepriveNotBeAttacked() { return Deprive("not_be_attacked"); }
	public VfxBase ForceDepriveNotBeAttacked() { return Deprive("not_be_attacked"); }
	public VfxBase GiveUntouchable() { return Give("untouchable"); }
	public VfxBase DepriveUntouchable() { return Deprive("untouchable"); }
	public VfxBase ForceDepriveUntouchable() { return Deprive("untouchable"); }
	public VfxBase GiveGuard() { return Give("guard"); }
	public VfxBase DepriveGuard() { return Deprive("guard"); }
	public VfxBase ForceDepriveGuard() { return Deprive("guard"); }
	public VfxBase GiveDrain() { return Give("drain"); }
	public VfxBase DepriveDrain() { return Deprive("drain"); }
	public VfxBase ForceDepriveDrain() { return Deprive("drain"); }
	public VfxBase GiveIndestructible() { return Give("indestructible"); }
	public VfxBase DepriveIndestructible() { return Deprive("indestructible"); }
	public VfxBase ForceDepriveIndestructible() { return Deprive("indestructible"); }
	public VfxBase GiveIgnoreGuard() { return Give("ignore_guard"); }
	public VfxBase DepriveIgnoreGuard() { return Deprive("ignore_guard"); }
	public VfxBase ForceDepriveIgnoreGuard() { return Deprive("ignore_guard"); }
	public VfxBase GiveShield(string type) { return Give("shield:" + type); }
	public VfxBase DepriveShield(string type) { return Deprive("shield:" + type); }
	public VfxBase ForceDepriveShield(string type) { return Deprive("shield:" + type); }
	public VfxBase GiveAttackByLife(string type) { return Give("attack_by_life:" + type); }
	public VfxBase DepriveAttackByLife(string type) { return Deprive("attack_by_life:" + type); }
	public VfxBase FourceDepriveAttackByLife(string type) { return Deprive("attack_by_life:" + type); }
	public VfxBase GiveAttractSkillTarget() { return Give("attract_skill_target"); }
	public VfxBase DepriveAttractSkillTarget() { return Deprive("attract_skill_target"); }
	public VfxBase ForceDepriveAttractSkillTarget() { return Deprive("attract_skill_target"); }
	public VfxBase GiveCantActivateFanfare(string type) { return Give("cant_activate_fanfare:" + type); }
	public VfxBase DepriveCantActivateFanfare(string type) { return Deprive("cant_activate_fanfare:" + type); }
	public VfxBase ForceDepriveCantActivateFanfare(string type) { return Deprive("cant_activate_fanfare:" + type); }
	public VfxBase GiveRandomAttack() { return Give("random_attack"); }
	public VfxBase DepriveRandomAttack() { return Deprive("random_attack"); }
	public VfxBase GiveRemoveByBanish() { return Give("remove_by_banish"); }
	public VfxBase DepriveRemoveByBanish() { return Deprive("remove_by_banish"); }
	public VfxBase GiveRemoveByDestroy() { return Give("remove_by_destroy"); }
	public VfxBase DepriveRemoveByDestroy() { return Deprive("remove_by_destroy"); }
	public VfxBase ForceDepriveRemoveByDestroy() { return Deprive("remove_by_destroy"); }

	public List<ReflectionInfo> Reflections { get; } = new List<ReflectionInfo>();
	public List<NotConsumeEpModifierInfo> NotConsumeEpModifierInfoList { get; } = new List<NotConsumeEpModifierInfo>();
	public VfxBase GiveReflection(ReflectionInfo info) { Reflections.Add(info); return NullVfx.GetInstance(); }
	public VfxBase DepriveReflection(ReflectionInfo info) { Reflections.Remove(info); return NullVfx.GetInstance(); }
	public VfxBase ForceDepriveReflection() { if (Reflections.Count > 0) Reflections.RemoveAt(Reflections.Count - 1); return NullVfx.GetInstance(); }

	public List<RepeatSkillInfo> RepeatSkillTimingList { get; } = new List<RepeatSkillInfo>();
	public VfxBase GiveRepeatSkill(string timing, string target, SkillBase skill) { RepeatSkillTimingList.Add(new RepeatSkillInfo(timing, target, skill)); return NullVfx.GetInstance(); }

	/// <summary>The hand cards this card fused with.</summary>
	public List<BattleCardBase> FusedCards { get; } = new List<BattleCardBase>();

	public List<int[]> SkillRandomArrays { get; } = new List<int[]>();
	public VfxBase GiveSkillRandomArray(int[] counts) { SkillRandomArrays.Add(counts); return NullVfx.GetInstance(); }

	public int SkyboundArtCount { get; private set; }
	public int SuperSkyboundArtCount { get; private set; }
	public int UnionBurstCount { get; private set; }
	public void GiveSkyboundArtCount(SkyboundArtCountAddModifier modifier) { SkyboundArtCount += modifier.Add; }
	public void GiveSuperSkyboundArtCount(SuperSkyboundArtCountAddModifier modifier) { SuperSkyboundArtCount += modifier.Add; }
	public void GiveUnionBurstCount(UnionBurstCountAddModifier modifier) { UnionBurstCount += modifier.Add; }

	public int WhiteRitualCount { get; private set; }
	public void GiveWhiteRitualCount(int add) { WhiteRitualCount += add; }

	public int BuffCount { get { return _card.BuffInfoList.Count; } }
	public int BuffLifeCount { get; set; }
	private int _changeMaxLifeCount;
	public int GetLastLife() { return _card.Life; }
	public int GetChangeMaxLifeCount() { return _changeMaxLifeCount; }

	public VfxBase GiveCombatModifier(ICardOffenseModifier offense, ICardLifeModifier life)
	{
		_card.Atk = offense.Modify(_card.Atk);
		var before = _card.Life;
		_card.Life = life.Modify(_card.Life);
		if (_card.Life != before)
		{
			_changeMaxLifeCount++;
		}
		return NullVfx.GetInstance();
	}
}
