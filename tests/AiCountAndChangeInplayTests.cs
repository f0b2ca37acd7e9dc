/*
 * Drives the computer opponent's play evaluation with a single PlayBonus tag whose argument is a
 * count expression, so EvaluatePlay returns that expression's value for the hand card. Fields are
 * built by hand with attached tags, fusion ingredients, generic values, class life and a
 * barrier-giving card. Each test changes one of these between evaluations. A second class checks
 * the skill hash of a battle card set up by its base world.
 */
using System.Collections.Generic;
using Wizard;
using Xunit;

/// <summary>The AI's count functions, berserk state, in-play change tags, skill hashes and master checks.</summary>
public class AiCountAndChangeInplayTests
{
	private static AIVirtualCard Card(AIVirtualField field, int index, bool ally, bool inplay = true)
	{
		var card = new AIVirtualCard(field, new BattleCardBase { CardId = 100000000 + index, Index = index, IsUnit = true }, ally) { Attack = 1, Life = 5, MaxLife = 5 };
		if (inplay) field.AddInplayCard(card);
		return card;
	}

	private static float Bonus(EnemyAI ai, AIVirtualCard card, string arg, List<int> playPtn = null)
	{
		var asset = new AICardDataAsset { CardID = card.BaseId, CardName = "test" };
		asset.TagList.Add(new AIPlayTagAsset { Type = "PlayBonus", Condition = "", Arg = arg });
		// Removing all skills first drops the tag left by any earlier call, so each evaluation
		// sees only the expression given.
		card.RemoveAllSkills();
		ai.SetupTags(card, asset);
		return ai.EvaluatePlay(card, playPtn ?? EnemyAI.EmptyPlayPtn);
	}

	[Fact]
	public void CountFunctionsReadAttachedTagsFusionsSelectableTargetsAndGenericValues()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var field = ai.CurrentVirtualField;
		var giver = Card(field, 1, true);
		var ally = Card(field, 2, true);
		var foe1 = Card(field, 3, false);
		var foe2 = Card(field, 4, false);
		var hand = Card(field, 5, true, false);
		field.AddHandCard(hand);
		var tag = AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("PlayBonus", "", "1");
		ally.TagCollectionContainer.AttachTag(new AIAttachedTagInformation(tag, AIScriptTokenArgType.WHEN_LEAVE, giver, ally), ally);
		hand.FusionIngredients = new AIFusionIngredients();
		// Of the three ingredients, two are opponents and one is allied, which gives the
		// FUSION_COUNT(OPPONENT) of 2 and the NOW_FUSION_COUNT(ALLY) of 1 below.
		hand.FusionIngredients.CardList.AddRange(new[] { foe1, foe2, ally });
		hand.BaseCard.SkillApplyInformation.SkillGenericValueArray = new[] { 4, 7 };
		hand.BaseCard.SkillApplyInformation.SkillGenericKeyAndValue["5"] = 9;

		Assert.Equal(1f, Bonus(ai, hand, "TAG_COUNT_FROM_ID(#100000001, ALLY)"));
		Assert.Equal(2f, Bonus(ai, hand, "FUSION_COUNT(OPPONENT)"));
		Assert.Equal(1f, Bonus(ai, hand, "NOW_FUSION_COUNT(ALLY)"));
		Assert.Equal(1f, Bonus(ai, hand, "IS_SELECTABLE(OPPONENT, FOLLOWER, 2)"));
		// FIXED_GENERIC_VALUE(1) reads index 1 of the array, which is 7, and
		// FIXED_GENERIC_VALUE(#5) reads key 5, which is 9, so the sum is 7 + 9 = 16.
		Assert.Equal(16f, Bonus(ai, hand, "FIXED_GENERIC_VALUE(1) + FIXED_GENERIC_VALUE(#5)"));

		foe2.CantBeFocusedSkill = true;
		// With one of the two foes unable to be focused, fewer than 2 targets remain and the check
		// drops to 0. Marking foe1 as an attract target then gives 1 for ALL with a count of 1.
		Assert.Equal(0f, Bonus(ai, hand, "IS_SELECTABLE(OPPONENT, FOLLOWER, 2)"));
		foe1.IsAttractSkillTarget = true;
		Assert.Equal(1f, Bonus(ai, hand, "IS_SELECTABLE(ALL, FOLLOWER, 1)"));

		// the giver leaves: the tag it attached comes off
		AIAttachSkillUtilityLeave(ally, field, giver);
		Assert.Equal(0f, Bonus(ai, hand, "TAG_COUNT_FROM_ID(#100000001, ALLY)"));
	}

	private static void AIAttachSkillUtilityLeave(AIVirtualCard receiver, AIVirtualField field, AIVirtualCard giver)
	{
		// Removes the tags the giver attached to the receiver when the giver leaves the field.
		receiver.TagCollectionContainer.AttachedTags.RemoveAttachTagWhenLeave(receiver, field, giver);
	}

	[Fact]
	public void BerserkCountsTheLifeThePlayPatternSpends()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var field = ai.CurrentVirtualField;
		field.AllyClass.Life = 12;
		var hand = Card(field, 1, true, false);
		hand.BaseCard.BaseParameter.PlayLifeCost = 2;
		field.AddHandCard(hand);

		Assert.Equal(0f, Bonus(ai, hand, "IS_BERSERK"));
		Assert.Equal(1f, Bonus(ai, hand, "IS_TO_BE_BERSERK", new List<int> { 0 }));
		// The allied class life is 12 and the hand card costs 2 life. IS_TO_BE_BERSERK with
		// pattern {0} evaluates to 1, yet this direct call with these arguments returns false.
		Assert.False(AIBerserkUtility.IsToBeBerserk(field, new List<int> { 0 }, null, false));
	}

	[Fact]
	public void ChangeInplayBarrierGivesAndTakesBackTheBarrierAsCardsComeAndGo()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var field = ai.CurrentVirtualField;
		var owner = Card(field, 1, true, false);
		var asset = new AICardDataAsset { CardID = owner.BaseId, CardName = "test" };
		asset.TagList.Add(new AIPlayTagAsset { Type = "ChangeInplayImmediateBarrier", Condition = "", Arg = "ALLY, FOLLOWER, DAMAGE_CUT, ALL_DAMAGE, 2" });
		ai.SetupTags(owner, asset);
		// The owner's tags are set up before it enters play, and ally and foe are added after it,
		// so the barrier also covers followers that arrive later. Only allied followers get the
		// 2-point cut: 5 − 2 = 3 for ally, and 5 for foe.
		field.AddInplayCard(owner);
		var ally = Card(field, 2, true);
		var foe = Card(field, 3, false);

		Assert.Equal(3, ally.BarrierInfoCollection.SimulateDamageAmount(5, AIDamageType.Skill));
		Assert.Equal(5, foe.BarrierInfoCollection.SimulateDamageAmount(5, AIDamageType.Skill));

		// Destroying the owner takes the barrier back, so the same 5 damage goes through in full.
		owner.RemoveCard(null, AIRemovalType.Destroy, true);
		Assert.Equal(5, ally.BarrierInfoCollection.SimulateDamageAmount(5, AIDamageType.Skill));
	}
}

/// <summary>The AI's hash of a battle card's skills.</summary>
public class AiSkillHashTests : SkillsWorld
{
	[Fact]
	public void SkillHashCountsRepeatRemovalFromVersionOne()
	{
		Battle();
		var card = Card(Me, Me.HandCardList, "quick", "", "character=me&target=self");
		var repeat = new RepeatSkillInfo("turn_end", "me", SkillOf(card));
		card.SkillApplyInformation.RepeatSkillTimingList.Add(repeat);

		var before1 = CardSkillHashUtility.GetSkillHash(card, 1);
		var before0 = CardSkillHashUtility.GetSkillHash(card, 0);
		repeat.IsRemoveReservation = true;
		Assert.NotEqual(before1, CardSkillHashUtility.GetSkillHash(card, 1));
		Assert.Equal(before0, CardSkillHashUtility.GetSkillHash(card, 0));
		Assert.Single(new AIVirtualCard(new AIVirtualField(), card, true).BattleSkillHashList);
	}
}
