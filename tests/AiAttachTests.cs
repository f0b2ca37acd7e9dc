/*
 * Builds a bare AI field of allied followers and gives them tags in their text form. It then feeds
 * the AI the events a battle would report: a card played, a heal count change, and a skill gained
 * and then lost. Each test checks which card holds the resulting tag and what the AI recorded in
 * AttachedTagCollection.
 */
using System.Collections.Generic;
using Wizard;
using Xunit;

/// <summary>The attach styles and attach tags the computer opponent puts on its field as the battle tells it what happened.</summary>
public class AiAttachTests
{
	private static AIVirtualCard Card(EnemyAI ai, int index, bool ally)
	{
		// Every card is a 2/2 follower whose CardId is 100000000 plus its index, added straight to
		// the in-play list.
		var card = new AIVirtualCard(ai.CurrentVirtualField, new BattleCardBase { CardId = 100000000 + index, Index = index, IsUnit = true }, ally) { Attack = 2, Life = 2, MaxLife = 2 };
		ai.CurrentVirtualField.AddInplayCard(card);
		return card;
	}

	private static void Tag(AIVirtualCard owner, string type, string arg)
	{
		owner.TagCollectionContainer.AddTag(AIPlayTagInitializingUtility.CreateAIPlayTagFromWords(type, "", arg));
	}

	[Fact]
	public void PlayRunsThePlayedCardsStyleAndRecordsTheHoldersAttachTag()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var holder = Card(ai, 1, true);
		var played = Card(ai, 2, true);
		// The holder's tag targets all allied followers. With holder and played the only two in
		// play, two ClashBonus records are expected, while the AttackBonus from the played card's
		// own SELF style stays on the played card.
		Tag(holder, "PlayOtherAttachTag", "ALLY, FOLLOWER, ALLY, FOLLOWER, ALL_SELECT, 0, WHEN_TURNEND|ClashBonus||3");
		Tag(played, "AttachStyle", "SELF, WHEN_PLAY, WHEN_TURNEND|AttackBonus||3");

		ai.OnSetCardSuccess(played.BaseCard, played.BaseCard, null);

		Assert.True(played.TagCollectionContainer.HasTag(AIPlayTagType.AttackBonus));
		Assert.False(holder.TagCollectionContainer.HasTag(AIPlayTagType.AttackBonus));
		Assert.Equal(2, ai.AttachedTagCollection.InformationList.Count);
		Assert.All(ai.AttachedTagCollection.InformationList, i => Assert.Equal(AIPlayTagType.ClashBonus, i.Tag.Type));
	}

	[Fact]
	public void EachCountedHealAttachesTheHealTagOnce()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var healed = Card(ai, 1, true);
		Tag(healed, "HealAttachTag", "ALLY, FOLLOWER, ALLY, FOLLOWER, ALL_SELECT, 0, WHEN_TURNEND|AttackBonus||3");
		var diff = new AIFieldDiffSituationInfo();
		// A heal count change of 2 on one card yields two attach records, the first with the
		// healed card as receiver.
		diff.AddHealCountChangedInplayCard(healed, 2);

		ai.OnFieldChanged(diff);

		Assert.Equal(2, ai.AttachedTagCollection.InformationList.Count);
		Assert.Same(healed, ai.AttachedTagCollection.InformationList[0].Receiver);
	}

	[Fact]
	public void AnAttachedSkillGivesItsTagsUntilItIsLost()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var card = Card(ai, 1, true);
		// The tags an attached skill gives are looked up by its key, here skill. The added diff
		// then gains that key and the lost diff drops it.
		ai.BattleInfoReceivedData.AttachedInfoReceiveCollection["skill"] = new List<AIPlayTag> { AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("AttackBonus", "", "3") };
		var added = new AIFieldDiffSituationInfo();
		added.AddSkillChangedCard(new CardSkillHashDiff(card, new List<string> { "skill" }, null));
		var lost = new AIFieldDiffSituationInfo();
		lost.AddSkillChangedCard(new CardSkillHashDiff(card, null, new List<string> { "skill" }));

		ai.OnFieldChanged(added);
		Assert.True(card.TagCollectionContainer.HasTag(AIPlayTagType.AttackBonus));
		ai.OnFieldChanged(lost);
		Assert.False(card.TagCollectionContainer.HasTag(AIPlayTagType.AttackBonus));
	}
}
