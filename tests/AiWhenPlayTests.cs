/*
 * Runs the computer opponent's when-play tags on a hand-built virtual field, with no battle
 * running. Card places followers on the field or in hand. Tag attaches a tag parsed from its words
 * and returns the passed tag of that type. Each test then runs or queries that tag and checks
 * where the cards end up: which target a bounce picks, the life a random bounce predicts, and
 * where tokens are counted or summoned.
 */
using System.Collections.Generic;
using Wizard;
using Xunit;

/// <summary>The when-play (Fanfare) bounce and token tags of the computer opponent.</summary>
public class AiWhenPlayTests
{
	private const int TokenId = 900011020;

	/// <summary>
	/// Card ids are 100000000 plus index, so distinct indexes keep cards apart; inplay sets
	/// IsOnField and chooses whether the card joins the field's in-play or hand list.
	/// </summary>
	private static AIVirtualCard Card(AIVirtualField field, int index, bool ally, int attack, int life, bool inplay = true)
	{
		var card = new AIVirtualCard(field, new BattleCardBase { CardId = 100000000 + index, Index = index, IsUnit = true }, ally)
		{
			Attack = attack, Life = life, MaxLife = life, IsOnField = inplay
		};
		if (inplay) field.AddInplayCard(card);
		else field.AddHandCard(card);
		return card;
	}

	private static AIPlayTag Tag(AIVirtualCard owner, string type, string arg)
	{
		owner.TagCollectionContainer.AddTag(AIPlayTagInitializingUtility.CreateAIPlayTagFromWords(type, "", arg));
		// Returns the first passed tag of the type named by the word; the word must name an
		// AIPlayTagType member, or Enum.Parse throws.
		return owner.GetPassedOtherTags((AIPlayTagType)System.Enum.Parse(typeof(AIPlayTagType), type), EnemyAI.EmptyPlayPtn, null)[0];
	}

	[Fact]
	public void FanfareBounceSelectsTheBestEnemyFollowerAndReturnsItToTheHand()
	{
		var field = new AIVirtualField();
		var small = Card(field, 1, false, 2, 2);
		var big = Card(field, 2, false, 5, 5);
		var hand = Card(field, 3, true, 1, 1, false);
		// With selection among enemy followers, the 5/5 is expected to be chosen over the 2/2.
		var tag = Tag(hand, "FanfareBounce", "OPPONENT, FOLLOWER, TARGET_SELECT");
		var play = new AISituationInfo(hand, AIOperationType.PLAY);

		tag.ArgumentExpressions.Execute(hand, field, EnemyAI.EmptyPlayPtn, play);

		Assert.Equal(new[] { small }, field.EnemyInplayCards);
		Assert.Equal(new[] { big }, field.EnemyHandCards);
		Assert.Same(big, play.ActionTarget);
		Assert.Equal(AIRemovalType.Bounce, play.SelectedTargets.First.RemovalType);
	}

	[Fact]
	public void RandomBounceMarksTargetsLeavingOnlyWhenEveryCandidateIsPicked()
	{
		var field = new AIVirtualField();
		var first = Card(field, 1, false, 2, 2);
		Card(field, 2, false, 3, 3);
		var hand = Card(field, 3, true, 1, 1, false);
		var bounce = (AIWhenPlayBounce)Tag(hand, "FanfareBounce", "OPPONENT, FOLLOWER, RANDOM_SELECT, 2").ArgumentExpressions;
		// A record of life 2, which the prediction drops to 0 when the target is sure to leave.
		var record = new LifeRecord(2);

		bounce.TargetLifePrediction(first, hand, field, EnemyAI.EmptyPlayPtn, null, record);
		Assert.Equal(0, record.CurrentLife);

		// A third candidate makes a pick of 2 uncertain, so the life stays at 2.
		Card(field, 4, false, 4, 4);
		record = new LifeRecord(2);
		bounce.TargetLifePrediction(first, hand, field, EnemyAI.EmptyPlayPtn, null, record);
		Assert.Equal(2, record.CurrentLife);
	}

	[Fact]
	public void FanfareTokenIdsAreRepeatedBySelectCountInTheHandPlayEstimation()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		ai.tokenManager.Register(new BattleCardBase { CardId = TokenId, IsUnit = true, Atk = 1, Life = 1, Cost = 1 }, true);
		var hand = Card(ai.CurrentVirtualField, 10, true, 2, 2, false);
		Tag(hand, "FanfareToken", "#" + TokenId + ", 2");
		Tag(hand, "FanfareToken", "#" + TokenId + ", 1, OPPONENT");

		var estimations = new AIHandPlayEstimator(ai.ParamQuery, 0, hand, null, ai).InplayEstimations;

		Assert.Equal(2, estimations.Count);
		// Of the two estimations, the one at index 1 is the token's.
		Assert.Equal(TokenId, estimations[1].BaseId);
	}

	[Fact]
	public void FixedTokenOfAnEnemyCardsOwnSideIsSummonedOnThatSide()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var field = ai.CurrentVirtualField;
		var played = Card(field, 1, true, 1, 1, false);
		var owner = Card(field, 2, false, 2, 2);
		ai.tokenManager.Register(new BattleCardBase { CardId = TokenId, IsUnit = true, Atk = 1, Life = 1, Cost = 1 }, false);
		// The tag sits on the enemy card, so its ALLY is the enemy side, and the token joins the
		// enemy's followers after its owner.
		var tag = Tag(owner, "FanfareToken", "OPPONENT, ALLY, #" + TokenId + ", 1, ALLY");

		tag.ArgumentExpressions.Execute(owner, field, EnemyAI.EmptyPlayPtn, new AISituationInfo(played, AIOperationType.PLAY));

		Assert.Equal(new[] { owner.BaseId, TokenId }, field.EnemyInplayCards.ConvertAll(c => c.BaseId));
		Assert.Empty(field.AllyInplayCards);
	}
}
