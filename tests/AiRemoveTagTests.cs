/*
 * Checks how the computer opponent handles tags on small virtual fields built from plain
 * followers. The first class shows RemoveTag tags firing on attack and on clash, stripping the tag
 * they name along with themselves, and leaving a record that can be replayed card by card onto a
 * field cloned earlier. The second class shows a PlayOtherAttachTag in play yielding receiver
 * information only when the played card passes its filters.
 */
using Wizard;
using Xunit;

/// <summary>The RemoveTag tags of the computer opponent and the record of what they removed.</summary>
public class AiRemoveTagTests
{
	/// <summary>
	/// Makes a 2/2 follower with card id 100000000 plus index and puts it in play on the side
	/// chosen by ally.
	/// </summary>
	private static AIVirtualCard Card(AIVirtualField field, int index, bool ally)
	{
		var card = new AIVirtualCard(field, new BattleCardBase { CardId = 100000000 + index, Index = index, IsUnit = true }, ally)
		{
			Attack = 2, Life = 2, MaxLife = 2
		};
		field.AddInplayCard(card);
		return card;
	}

	private static void Tag(AIVirtualCard owner, string type, string arg)
	{
		// Parses the words with an empty condition and adds the resulting tag to the owner's
		// container.
		owner.TagCollectionContainer.AddTag(AIPlayTagInitializingUtility.CreateAIPlayTagFromWords(type, "", arg));
	}

	[Fact]
	public void AttackAndClashRemoveTheNamedTagsAndThemselvesAndTheRecordRemovesThemOnAnotherField()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var attacker = Card(ai.CurrentVirtualField, 1, true);
		var target = Card(ai.CurrentVirtualField, 2, false);
		Tag(attacker, "AttackBonus", "5");
		Tag(attacker, "RemoveTag", "WHEN_ATTACK|AttackBonus||5");
		Tag(target, "AttackBonus", "5");
		Tag(target, "RemoveTag", "WHEN_CLASH|AttackBonus||5");
		// The field is cloned before the attack, so this copy still carries all four tags; the
		// record is replayed onto it below.
		var nextField = ai.CurrentVirtualField.Clone();

		ai.OnBeforeAttack(attacker.BaseCard, target.BaseCard);

		Assert.False(attacker.TagCollectionContainer.HasTag(AIPlayTagType.AttackBonus));
		Assert.False(attacker.TagCollectionContainer.HasTag(AIPlayTagType.RemoveTag));
		Assert.False(target.TagCollectionContainer.HasTag(AIPlayTagType.AttackBonus));
		// Four records: the two AttackBonus tags and the two RemoveTag tags that named them.
		Assert.Equal(4, ai.RemovedTagCollection.AllList.Count);

		ai.RemovedTagCollection.RemoveTagFromCard(nextField.AllyInplayCards[0]);
		Assert.False(nextField.AllyInplayCards[0].TagCollectionContainer.HasTag(AIPlayTagType.AttackBonus));
		// Replaying acts only on the card passed in, so the enemy copy keeps its AttackBonus until
		// it gets its own call.
		Assert.True(nextField.EnemyInplayCards[0].TagCollectionContainer.HasTag(AIPlayTagType.AttackBonus));
		ai.RemovedTagCollection.RemoveTagFromCard(nextField.EnemyInplayCards[0]);
		Assert.False(nextField.EnemyInplayCards[0].TagCollectionContainer.HasTag(AIPlayTagType.AttackBonus));
	}
}

/// <summary>The tags a card in play attaches when another card is played.</summary>
public class AiPlayOtherAttachTagTests
{
	[Fact]
	public void PlayOfAnAllyFollowerPassesTheTriggerAndGivesTheReceiverInformation()
	{
		var field = new AIVirtualField();
		var owner = new AIVirtualCard(field, new BattleCardBase { CardId = 100000001, Index = 1, IsUnit = true }, true) { Life = 2 };
		field.AddInplayCard(owner);
		var allyPlayed = new AIVirtualCard(field, new BattleCardBase { CardId = 100000002, Index = 2, IsUnit = true }, true) { Life = 2 };
		var enemyPlayed = new AIVirtualCard(field, new BattleCardBase { CardId = 100000003, Index = 3, IsUnit = true }, false) { Life = 2 };
		field.AddInplayCard(allyPlayed);
		field.AddInplayCard(enemyPlayed);
		owner.TagCollectionContainer.AddTag(AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("PlayOtherAttachTag", "", "ALLY, FOLLOWER, ALLY, FOLLOWER, ALL_SELECT, 0, WHEN_TURNEND|AttackBonus||3"));
		var collection = owner.TagCollectionContainer.GetTagCollection<PlayOtherAttachTagTagCollection>();

		var infos = collection.GetConditionPassedAttachTagReceiverInfoList(owner, field, EnemyAI.EmptyPlayPtn, new AISituationInfo(allyPlayed, AIOperationType.PLAY));

		// The part after the last comma gives the removal timing WHEN_TURNEND and the AttackBonus
		// tag to attach, and the receiver info carries both back.
		Assert.Equal(AIPlayTagType.AttackBonus, Assert.Single(infos).ReceiveTag.Type);
		Assert.Equal(AIScriptTokenArgType.WHEN_TURNEND, infos[0].RemoveTiming);
		// An enemy follower's play fails the ALLY filters, and the method then gives null rather
		// than an empty list.
		Assert.Null(collection.GetConditionPassedAttachTagReceiverInfoList(owner, field, EnemyAI.EmptyPlayPtn, new AISituationInfo(enemyPlayed, AIOperationType.PLAY)));
	}
}
