/*
 * Sets up recorded heals and simulated heals on one allied and one enemy follower, then reads
 * HEAL_COUNT variants through a PlayBonus tag on a hand card.
 */
using System.Collections.Generic;
using Wizard;
using Xunit;

/// <summary>The AI's heal count function: recorded heals and the simulation's heals.</summary>
public class AiHealCountTests
{
	private static float Bonus(EnemyAI ai, AIVirtualCard card, string arg)
	{
		var asset = new AICardDataAsset { CardID = card.BaseId, CardName = "test" };
		asset.TagList.Add(new AIPlayTagAsset { Type = "PlayBonus", Condition = "", Arg = arg });
		// Removing all skills first keeps the tags of earlier calls out of each evaluation.
		card.RemoveAllSkills();
		ai.SetupTags(card, asset);
		return ai.EvaluatePlay(card, EnemyAI.EmptyPlayPtn);
	}

	[Fact]
	public void HealCountAddsRecordedHealsOfTheTurnOrGameToTheSimulatedOnes()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField { Turn = 3 } };
		var field = ai.CurrentVirtualField;
		var ally = new AIVirtualCard(field, new BattleCardBase { CardId = 100000001, Index = 1, IsUnit = true }, true) { Attack = 1, Life = 2, MaxLife = 5 };
		field.AddInplayCard(ally);
		var foe = new AIVirtualCard(field, new BattleCardBase { CardId = 100000002, Index = 2, IsUnit = true }, false) { Attack = 1, Life = 2, MaxLife = 5 };
		field.AddInplayCard(foe);
		var hand = new AIVirtualCard(field, new BattleCardBase { CardId = 100000003, Index = 3, IsUnit = true }, true);
		field.AddHandCard(hand);
		field.HealRecorderCollection.AppendHealCount(2, ally, true);
		field.HealRecorderCollection.AppendHealCount(3, ally, true);
		field.HealRecorderCollection.AppendHealCount(3, foe, false);
		ally.Heal(1);
		foe.Heal(1);

		// The two recorded ally heals and the one simulated ally heal account for the expected
		// values. GAME gives 2 recorded plus 1 simulated = 3, PLAYED with GAME gives the 2
		// recorded alone, and PLAYPTN gives the 1 simulated alone. TURN gives 2 with the field on
		// turn 3. The foe's record and heal never count toward ALLY.
		Assert.Equal(2f, Bonus(ai, hand, "HEAL_COUNT(TURN, ALLY)"));
		Assert.Equal(3f, Bonus(ai, hand, "HEAL_COUNT(GAME, ALLY)"));
		Assert.Equal(2f, Bonus(ai, hand, "HEAL_COUNT(PLAYED, GAME, ALLY)"));
		Assert.Equal(1f, Bonus(ai, hand, "HEAL_COUNT(PLAYPTN, GAME, ALLY)"));
	}
}
