/*
 * Checks the computer opponent's evaluation helpers on hand-built fields: token estimates for a
 * hand play, skill activate counts recorded on plays and read back through a PlayBonus expression,
 * and simulated attacks on a follower and on the enemy leader. The Card helper builds a follower
 * whose current and base stats match and places it in play or in hand. Tags are added in their
 * text form.
 */
using System.Collections.Generic;
using Wizard;
using Xunit;

/// <summary>Hand play estimation, skill activate counts and the attack simulation of the computer opponent.</summary>
public class AiEvaluationTests
{
	private const int TokenId = 900011010;

	private static AIVirtualCard Card(AIVirtualField field, int index, bool ally, int attack, int life, bool inplay = true)
	{
		var card = new AIVirtualCard(field, new BattleCardBase { CardId = 100000000 + index, Index = index, IsUnit = true }, ally)
		{
			Attack = attack, Life = life, MaxLife = life, BaseAttack = attack, BaseLife = life, IsOnField = inplay
		};
		if (inplay) field.AddInplayCard(card);
		else field.AddHandCard(card);
		return card;
	}

	private static void Tag(AIVirtualCard owner, string type, string arg, string condition = "")
	{
		owner.TagCollectionContainer.AddTag(AIPlayTagInitializingUtility.CreateAIPlayTagFromWords(type, condition, arg));
	}

	[Fact]
	public void HandPlayEstimatesTheTokensOfThePlayUpToTheBoardCap()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var field = ai.CurrentVirtualField;
		ai.tokenManager.Register(new BattleCardBase { CardId = TokenId, IsUnit = true, Atk = 1, Life = 1, Cost = 1 }, true);
		for (int i = 0; i < 3; i++) Card(field, i, true, 1, 1);
		var hand = Card(field, 10, true, 2, 2, false);
		// Three followers are already in play and the play asks for three tokens. Two estimations
		// are expected, the first being the registered token.
		Tag(hand, "PlayToken", "#" + TokenId + ", 3");

		var estimations = new AIHandPlayEstimator(ai.ParamQuery, 0, hand, null, ai).InplayEstimations;

		Assert.Equal(2, estimations.Count);
		Assert.Equal(TokenId, estimations[0].BaseId);
	}

	[Fact]
	public void ActivateCountsRiseOnPlaysUpToTheCapAndAreReadByThePlayEvaluation()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var field = ai.CurrentVirtualField;
		var owner = Card(field, 1, true, 1, 1);
		Tag(owner, "PlayActivateCount", "ALLY, FOLLOWER, #700, 0, 2, ALLY");
		var played = Card(field, 2, true, 1, 1);
		var hand = Card(field, 3, true, 1, 1, false);
		Tag(hand, "PlayBonus", "SKILL_ACTIVATE_COUNT(ALLY, #700, 0) + IS_SKILL_OCCURRED(ALLY, #700, 0)");
		field.ActivateCountRecorder.UpdateFromVirtualField(field);

		field.ActivateCountRecorder.IncrementPlay(played, EnemyAI.EmptyPlayPtn);
		Assert.Equal(1f, ai.EvaluatePlay(hand, EnemyAI.EmptyPlayPtn));
		field.ActivateCountRecorder.IncrementPlay(played, EnemyAI.EmptyPlayPtn);
		field.ActivateCountRecorder.IncrementPlay(played, EnemyAI.EmptyPlayPtn);
		Assert.Equal(3f, ai.EvaluatePlay(hand, EnemyAI.EmptyPlayPtn));

		// ResetOnTurnStart(false) keeps the recorded count, so the value stays 3.
		// ResetOnTurnStart(true) brings it to 0.
		field.ActivateCountRecorder.ResetOnTurnStart(false);
		Assert.Equal(3f, ai.EvaluatePlay(hand, EnemyAI.EmptyPlayPtn));
		field.ActivateCountRecorder.ResetOnTurnStart(true);
		Assert.Equal(0f, ai.EvaluatePlay(hand, EnemyAI.EmptyPlayPtn));
	}

	[Fact]
	public void AttackOnAFollowerTradesDamageAndCountsTheAttack()
	{
		var field = new AIVirtualField();
		var attacker = Card(field, 1, true, 3, 3);
		var target = Card(field, 2, false, 2, 2);
		Tag(attacker, "AttackActivateCount", "ALLY, FOLLOWER, #701, 0, -1, NONE");
		field.ActivateCountRecorder.UpdateFromVirtualField(field);
		bool used = false;

		// A 3/3 attacks a 2/2. The target takes 3 and dies into the enemy destroyed list. The
		// attacker takes 2 and is left at 1 life with no attacks left, and the activate count for
		// 701 reads 1.
		Assert.True(AIVirtualAttackSimulator.ExecuteAttack(new AIVirtualAttackInfo(attacker, target), field, true, ref used));

		Assert.True(target.IsDead);
		Assert.Equal(new[] { target }, field.EnemyDestroyedCards);
		Assert.Equal((1, 0), (attacker.Life, attacker.AttackableCount));
		Assert.True(used);
		Assert.Equal(1, field.ActivateCountRecorder.GetSkillActivateCount(attacker, null, EnemyAI.EmptyPlayPtn, null, 701, 0));
	}

	[Fact]
	public void LeaderAttackIsHeldOffByAGuardAndOwnLeaderLethalDamage()
	{
		var field = new AIVirtualField();
		var attacker = Card(field, 1, true, 3, 3);
		var guard = Card(field, 2, false, 1, 1);
		guard.IsGuard = true;
		Assert.False(AIVirtualAttackSimulator.IsAttackPossible(field, attacker.AttackLeaderSituation));

		guard.RemoveCard(null, AIRemovalType.Destroy, true);
		bool used = false;
		// With the guard destroyed, the 3-attack follower hits the enemy leader, which is then at
		// 17.
		Assert.True(AIVirtualAttackSimulator.ExecuteAttack(attacker.AttackLeaderSituation, field, true, ref used));
		Assert.Equal(17, field.EnemyClass.Life);

		attacker.AttackableCount = 1;
		field.AllyClass.Life = 2;
		Tag(attacker, "AttackDamage", "ALLY, CLASS, 2");
		used = false;
		// The attack's damage of 2 to its own leader equals the allied leader's life of 2, so the
		// attack is refused. It returns false, still marks used, and the enemy life stays at 17.
		Assert.False(AIVirtualAttackSimulator.ExecuteAttack(attacker.AttackLeaderSituation, field, true, ref used));
		Assert.True(used);
		Assert.Equal(17, field.EnemyClass.Life);
	}
}
