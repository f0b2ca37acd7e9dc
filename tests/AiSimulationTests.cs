/*
 * Exercises the remaining kinds of AI play tags on hand-built virtual fields. Each test parses tag
 * words and adds them to a card. It then either runs a tag's argument expressions directly, or
 * registers a tag collection's actions on an AISituationInfo and flushes them with
 * ExecuteAllSkillProcess. Token-summoning tests first need the token's card registered in the
 * EnemyAI token manager, which AiWithToken does. Results are read back from card stats, the
 * field's in-play and destroyed lists, and the collections' own query methods.
 */
using System.Collections.Generic;
using System.Linq;
using Wizard;
using Xunit;

/// <summary>The remaining AI tag kinds (clash, banish, break, heal, bounce, token, reanimate, turn end, bonuses) run on a virtual field.</summary>
public class AiSimulationTests
{
	/// <summary>
	/// The token card id that AiWithToken registers and that the token tests expect on the field.
	/// </summary>
	private const int TokenId = 900011010;

	private static AIVirtualCard Follower(AIVirtualField field, int index, bool ally, int attack, int life, int cost = 1)
	{
		var card = new AIVirtualCard(field, new BattleCardBase { CardId = 100000000 + index, Index = index, IsUnit = true }, ally)
		{
			Attack = attack, Life = life, MaxLife = life, BaseAttack = attack, BaseLife = life, Cost = cost, BaseCost = cost
		};
		field.AddInplayCard(card);
		return card;
	}

	private static AIPlayTag Tag(AIVirtualCard owner, string type, string arg, string condition = "")
	{
		var tag = AIPlayTagInitializingUtility.CreateAIPlayTagFromWords(type, condition, arg);
		owner.TagCollectionContainer.AddTag(tag);
		return tag;
	}

	/// <summary>
	/// Registers the 1/1 cost-1 token once per flag, passing each flag to Register as the side.
	/// </summary>
	private static EnemyAI AiWithToken(params bool[] sides)
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		foreach (var side in sides) ai.tokenManager.Register(new BattleCardBase { CardId = TokenId, IsUnit = true, Atk = 1, Life = 1, Cost = 1 }, side);
		return ai;
	}

	[Fact]
	public void ClashTagsRegisteredAtTheClashDamageBuffAndGiveBarrier()
	{
		var field = new AIVirtualField();
		var owner = Follower(field, 1, true, 2, 2);
		var weak = Follower(field, 2, false, 1, 1);
		var strong = Follower(field, 3, false, 3, 4);
		Tag(owner, "ClashDamage", "OPPONENT, FOLLOWER, ALL_SELECT, 2");
		Tag(owner, "ClashBuff", "ALLY, FOLLOWER, 1, 2, TEMP");
		Tag(owner, "ClashBarrier", "ALLY, FOLLOWER, DAMAGE_CUT, 1");
		// All three clash tags share one collection, reached here through the ClashDamage type.
		var clash = (ClashTagCollection)owner.TagCollectionContainer.GetTagCollection(AIPlayTagType.ClashDamage);
		var situation = new AISituationInfo(owner, strong, null, AIOperationType.ATTACK);

		// Registering only queues the actions; nothing changes until the situation executes them.
		clash.RegisterConditionPassedTagProgress(owner, situation);
		Assert.Equal(1, weak.Life);
		situation.ExecuteAllSkillProcess();

		// 2 damage kills the 1/1 and leaves the 3/4 at 2. The owner gains +1/+2, and the attack
		// part is recorded as a temporary buff.
		Assert.True(weak.IsDead);
		Assert.Equal(2, strong.Life);
		Assert.Equal((3, 4, 1), (owner.Attack, owner.Life, owner.TempAttackBuff));
		// The DAMAGE_CUT 1 barrier turns 3 damage into 2.
		Assert.Equal(2, owner.SimulateDamageAmount(3));
		Assert.Same(clash, owner.TagCollectionContainer.GetTagCollection(AIPlayTagType.ClashBarrier));
	}

	[Fact]
	public void ClashDamageForeseesAKillThroughTheAttackBarrier()
	{
		var field = new AIVirtualField();
		var owner = Follower(field, 1, false, 1, 1);
		var attacker = Follower(field, 2, true, 3, 3);
		// The owner sits on the enemy side, so its OPPONENT filter points at the ally attacker.
		var tag = (AIClashDamage)Tag(owner, "ClashDamage", "OPPONENT, FOLLOWER, ALL_SELECT, 3").ArgumentExpressions;
		var situation = new AISituationInfo(attacker, owner, null, AIOperationType.ATTACK);
		var rest = new List<AIVirtualCard> { attacker };

		// 3 clash damage against the 3/3 attacker is a kill.
		Assert.True(tag.WillOtherAttackerbeKilled(owner, situation, rest, field, EnemyAI.EmptyPlayPtn));
		// An attack barrier cutting 1 leaves only 2 damage, so the attacker is no longer expected
		// to die.
		field.AllAttackBarrierList = new List<AIRemoveBarrierSimulationInfo> { new AIRemoveBarrierSimulationInfo(attacker) };
		field.AllAttackBarrierList[0].AddDamageCutAmount(1, AIDamageType.All);
		Assert.False(tag.WillOtherAttackerbeKilled(owner, situation, rest, field, EnemyAI.EmptyPlayPtn));
		// The expectation still reads 3; the field's barrier list does not lower it.
		Assert.Equal(3, ((ClashTagCollection)owner.TagCollectionContainer.GetTagCollection(AIPlayTagType.ClashDamage)).GetClashDamageExpectation(owner));
	}

	[Fact]
	public void BanishTokenTagSummonsWhenTheFilteredCardIsBanished()
	{
		var ai = AiWithToken(true);
		var field = ai.CurrentVirtualField;
		var owner = Follower(field, 1, true, 1, 1);
		var banished = Follower(field, 2, false, 2, 2);
		Tag(owner, "BanishToken", "OPPONENT, FOLLOWER, #900011010, #900011011, 1");
		var banish = (BanishTagCollection)owner.TagCollectionContainer.GetTagCollection(AIPlayTagType.BanishToken);
		var situation = new AISituationInfo(owner, banished, null, AIOperationType.PLAY);

		// ClashBanish removes the enemy follower without destroying it, and that banish is what
		// BanishToken reacts to.
		AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("ClashBanish", "", "OPPONENT, FOLLOWER").ArgumentExpressions.Execute(owner, field, EnemyAI.EmptyPlayPtn, situation);
		banish.RegisterExecutingTagActions(field, owner, banished, EnemyAI.EmptyPlayPtn, situation);
		situation.ExecuteAllSkillProcess();

		Assert.Empty(field.EnemyInplayCards);
		Assert.Empty(field.EnemyDestroyedCards);
		// Skip(1) passes over the owner, and exactly one token arrives: the registered 1/1.
		var token = Assert.Single(field.AllyInplayCards.Skip(1));
		Assert.Equal((TokenId, 1, 1), (token.BaseId, token.Attack, token.Life));
		// GetBanishTokenIds lists both ids once each, though only the registered first id appeared
		// on the field.
		Assert.Equal(new[] { TokenId, TokenId + 1 }, banish.GetBanishTokenIds(owner, EnemyAI.EmptyPlayPtn, false));
	}

	[Fact]
	public void BreakDamageRunsWhenTheOwnerDies()
	{
		var field = new AIVirtualField();
		var owner = Follower(field, 1, true, 1, 1);
		var enemy = Follower(field, 2, false, 1, 3);
		Tag(owner, "BreakDamage", "SELF, OPPONENT, FOLLOWER, ALL_SELECT, 2");
		var breakTags = (BreakTagCollection)owner.TagCollectionContainer.GetTagCollection(AIPlayTagType.BreakDamage);
		var situation = new AISituationInfo(enemy, owner, null, AIOperationType.ATTACK);

		// 1 damage kills the 1/1 owner.
		owner.AddDamage(1, situation);
		// Called once with the owner as the broken card and once with the enemy; only the first
		// matches SELF.
		breakTags.RegisterExecutingTagActions(field, owner, owner, EnemyAI.EmptyPlayPtn, situation);
		breakTags.RegisterExecutingTagActions(field, owner, enemy, EnemyAI.EmptyPlayPtn, situation);
		situation.ExecuteAllSkillProcess();

		Assert.True(owner.IsDead);
		// The enemy 1/3 takes 2 damage just once; a second run would have killed it.
		Assert.Equal(1, enemy.Life);
	}

	[Fact]
	public void HealTagsHealAllOnlyAndNeverAboveMaxLife()
	{
		var field = new AIVirtualField();
		var owner = Follower(field, 1, true, 1, 5);
		owner.Life = 1;
		field.AllyClass.Life = 19;
		var allHeal = AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("ClashHeal", "", "ALLY, ALL_SELECT, 3");
		var randomHeal = AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("DiscardHeal", "", "ALLY, RANDOM_SELECT, 3");

		// The RANDOM_SELECT heal leaves the owner at 1; only the ALL_SELECT heal below has an
		// effect.
		randomHeal.ArgumentExpressions.Execute(owner, field, EnemyAI.EmptyPlayPtn);
		Assert.Equal(1, owner.Life);
		allHeal.ArgumentExpressions.Execute(owner, field, EnemyAI.EmptyPlayPtn);
		// ALL_SELECT 3 heals the owner from 1 to 4, and the leader from 19 to 20 rather than 22.
		Assert.Equal((4, 20), (owner.Life, field.AllyClass.Life));
	}

	[Fact]
	public void PlayBounceTakesOnlyItsLegalSelectTypes()
	{
		var target = (AIPlayBounce)AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("PlayBounce", "", "OPPONENT, FOLLOWER, TARGET_SELECT").ArgumentExpressions;
		var multi = (AIPlayBounce)AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("PlayBounce", "", "OPPONENT, FOLLOWER, RANDOM_MULTI_SELECT").ArgumentExpressions;

		// TARGET_SELECT is kept along with both filters, while RANDOM_MULTI_SELECT is not accepted
		// and reads as NONE.
		Assert.Equal(AIScriptTokenArgType.TARGET_SELECT, target.SelectType);
		Assert.Equal(2, target.Filters.Count);
		Assert.Equal(AIScriptTokenArgType.NONE, multi.SelectType);
	}

	[Fact]
	public void TurnEndTokenAndMaxLifeRunAtTheirSidesTurnEnd()
	{
		var ai = AiWithToken(true, false);
		var field = ai.CurrentVirtualField;
		var owner = Follower(field, 1, true, 1, 1);
		Tag(owner, "TurnEndToken", "#900011010, 2, 1, BOTH");
		Tag(owner, "TurnEndSetMaxLife", "OPPONENT, 10, 1");
		// Both turn-end tags land in this one collection.
		var turnEnd = (TurnEndTagCollection)owner.TagCollectionContainer.GetTagCollection(AIPlayTagType.TurnEndToken);

		// Passing false leaves the field unchanged. Passing true runs both tags: two tokens arrive
		// on each side (BOTH), and the opponent leader's max life and life are set to 10.
		turnEnd.Execute(owner, field, EnemyAI.EmptyPlayPtn, false);
		Assert.Single(field.AllyInplayCards);
		turnEnd.Execute(owner, field, EnemyAI.EmptyPlayPtn, true);

		Assert.Equal(3, field.AllyInplayCards.Count);
		Assert.Equal(2, field.EnemyInplayCards.Count);
		Assert.Equal((10, 10), (field.EnemyClass.MaxLife, field.EnemyClass.Life));
	}

	[Fact]
	public void TurnEndMaxLifeThreatIsTheLifeTakenAndIsWrittenBack()
	{
		var field = new AIVirtualField();
		var owner = Follower(field, 1, true, 1, 1);
		var setMaxLife = (AITurnEndSetMaxLife)AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("TurnEndSetMaxLife", "", "OPPONENT, 15, 1").ArgumentExpressions;
		// A snapshot of (attack, life) for the leaders and in-play cards, which the call rewrites
		// in place.
		var status = field.CardListSet.BothClassAndInplayCards.Select(c => new Tuple<int, int>(c.Attack, c.Life)).ToArray();

		// 5 is the life taken by cutting max life to 15. Entry 2 is written back as 15, so a
		// second call on the same snapshot has nothing left to take.
		Assert.Equal(5f, setMaxLife.CalculateThreaten(owner, ref status));
		Assert.Equal(15, status[2].second);
		Assert.Equal(0f, setMaxLife.CalculateThreaten(owner, ref status));
	}

	[Fact]
	public void ReanimateSummonsTheCostliestDestroyedFollowerWithinTheCost()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var field = ai.CurrentVirtualField;
		var owner = Follower(field, 1, true, 1, 1);
		foreach (var cost in new[] { 2, 3, 5 })
		{
			// Destroys ally followers costing 2, 3 and 5, each with a token registered under its
			// own card id so it can be summoned again.
			Follower(field, 10 + cost, true, cost, cost, cost).RemoveCard(null, AIRemovalType.Destroy, true);
			ai.tokenManager.Register(new BattleCardBase { CardId = 100000010 + cost, IsUnit = true, Atk = cost, Life = cost, Cost = cost }, true);
		}
		var hand = new AIVirtualCard(field, new BattleCardBase { CardId = 7, Index = 7 }, true);
		field.AddHandCard(hand);
		Tag(hand, "PlayReanimate", "4, 2");

		// Reanimating with cost 4 picks the costliest destroyed follower not above it: cost 3 (id
		// 100000013), not 5.
		Tag(owner, "LastwordReanimate", "4").ArgumentExpressions.Execute(owner, field, EnemyAI.EmptyPlayPtn);

		Assert.Equal(100000013, field.AllyInplayCards.Last().BaseId);
		var play = (PlayReanimateTagCollection)hand.TagCollectionContainer.GetTagCollection(AIPlayTagType.PlayReanimate);
		// PlayReanimate "4, 2" yields that same id twice.
		Assert.Equal(new[] { 100000013, 100000013 }, play.GetPlayReanimateTokenIds(hand, EnemyAI.EmptyPlayPtn, null));
	}

	[Fact]
	public void TokenIdsRepeatPerCount()
	{
		var field = new AIVirtualField();
		var owner = Follower(field, 1, true, 1, 1);
		var common = (AICommonTokenArgument)AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("ClashToken", "", "#1, #2, 2").ArgumentExpressions;

		// The id list #1, #2 is repeated count = 2 times, in order.
		Assert.Equal(new[] { 1, 2, 1, 2 }, common.GetTokenIds(owner, EnemyAI.EmptyPlayPtn));
	}

	[Fact]
	public void OtherBonusesSkipIgnoreInBattleAndUseMinKeepsTheSmallest()
	{
		var field = new AIVirtualField();
		var owner = Follower(field, 1, true, 1, 1);
		var target = Follower(field, 2, false, 1, 1);
		Tag(owner, "OtherBreakBonus", "OPPONENT, 2");
		// IGNORE_IN_BATTLE is the flag that drops this bonus in battle.
		Tag(owner, "OtherBreakBonus", "FOLLOWER, 0.5, IGNORE_IN_BATTLE");
		var breakBonus = (OtherBreakBonusTagCollection)owner.TagCollectionContainer.GetTagCollection(AIPlayTagType.OtherBreakBonus);
		var hand = new AIVirtualCard(field, new BattleCardBase { CardId = 5, Index = 5 }, true);
		field.AddHandCard(hand);
		Tag(owner, "AllyPlayBonus", "IN_HAND, 3");
		Tag(owner, "AllyPlayBonus", "IN_HAND, 4, USE_MIN");
		Tag(owner, "AllyPlayBonus", "IN_HAND, 2, USE_MIN");
		var playBonus = (AllyPlayBonusTagCollection)owner.TagCollectionContainer.GetTagCollection(AIPlayTagType.AllyPlayBonus);
		// Starts above every USE_MIN value so that the smallest one replaces it.
		float min = 9f;

		// Outside battle the bonus is 2 + 0.5. In battle only the OPPONENT bonus counts. The
		// owner, an ally, matches neither bonus in battle.
		Assert.Equal(2.5f, breakBonus.GetOtherBreakBonus(owner, target, field, EnemyAI.EmptyPlayPtn, false));
		Assert.Equal(2f, breakBonus.GetOtherBreakBonus(owner, target, field, EnemyAI.EmptyPlayPtn, true));
		Assert.Equal(0f, breakBonus.GetOtherBreakBonus(owner, owner, field, EnemyAI.EmptyPlayPtn, true));
		// Only the plain bonus 3 is returned; the USE_MIN values 4 and 2 go to min, which keeps 2.
		Assert.Equal(3f, playBonus.GetAllyPlayBonus(owner, hand, EnemyAI.EmptyPlayPtn, null, ref min));
		Assert.Equal(2f, min);
	}
}
