/*
 * Covers single pieces of the computer opponent's evaluation. These are PlayBonus parsing and
 * scoring, the argument objects of several tag kinds, and simulation utilities for attack counts,
 * barriers, field differences and preprocess records. Turn-end delay policies and practice setting
 * rows are covered too. Most tests build a few followers on a fresh AIVirtualField, make one call,
 * and compare counts and stats with hand-worked values.
 */
using System.Collections.Generic;
using System.Linq;
using Wizard;
using Xunit;

/// <summary>The computer opponent's play evaluation: tags, simulation utilities, policies and settings.</summary>
public class AiTests
{
    /// <summary>
    /// Builds a follower whose base stats equal its current ones and puts it in play.
    /// </summary>
    private static AIVirtualCard Follower(AIVirtualField field, int index, bool ally, int attack, int life)
    {
        var card = new AIVirtualCard(field, new BattleCardBase { CardId = 100000000 + index, Index = index, IsUnit = true }, ally)
        {
            Attack = attack, Life = life, MaxLife = life, BaseAttack = attack, BaseLife = life
        };
        field.AddInplayCard(card);
        return card;
    }

    private static AICardDataAsset Asset(string type, string condition, string arg)
    {
        // Card data with CardID 1 and a single tag, the shape SetupTags reads.
        var asset = new AICardDataAsset { CardID = 1, CardName = "test" };
        asset.TagList.Add(new AIPlayTagAsset { Type = type, Condition = condition, Arg = arg });
        return asset;
    }

    [Fact]
    public void PlayBonusTagIsParsedKeptByTypeEvaluatedAndCloned()
    {
        var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
        var field = ai.CurrentVirtualField;
        Follower(field, 1, true, 2, 2);
        Follower(field, 2, true, 1, 1);
        var hand = new AIVirtualCard(field, new BattleCardBase { CardId = 5, Index = 3, IsUnit = true }, true) { Attack = 3 };
        field.AddHandCard(hand);

        // Condition OWN_ATK >= 2 passes for the hand card's attack 3, and two ally followers in
        // play give 1 + 2 * 3 = 7.
        ai.SetupTags(hand, Asset("PlayBonus", "OWN_ATK >= 2", "1 + MEMBER_COUNT(ALLY, FOLLOWER) * (2 + 1)"));

        Assert.IsType<PlayBonusTagCollection>(hand.TagCollectionContainer.GetTagCollection(AIPlayTagType.PlayBonus));
        Assert.Equal(7f, ai.EvaluatePlay(hand, EnemyAI.EmptyPlayPtn));

        // The clone's hand card gets its own tag collection, so changing the clone cannot reach
        // the original.
        var copy = field.Clone();
        var handCopy = copy.AllyHandCards[0];
        Assert.NotSame(hand.TagCollectionContainer.GetTagCollection(AIPlayTagType.PlayBonus), handCopy.TagCollectionContainer.GetTagCollection(AIPlayTagType.PlayBonus));
        handCopy.Attack = 1;
        // Attack 1 fails the condition, and the bonus falls to 0.
        Assert.Equal(0f, ai.EvaluatePlay(handCopy, EnemyAI.EmptyPlayPtn));
    }

    [Fact]
    public void ClashDestroyTagDestroysTheFilteredFollowers()
    {
        var field = new AIVirtualField();
        var owner = Follower(field, 1, true, 2, 2);
        var weak = Follower(field, 2, false, 1, 1);
        var strong = Follower(field, 3, false, 5, 5);
        var tag = AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("ClashDestroy", "", "OPPONENT, FOLLOWER, LIFE_INF, 3");

        Assert.IsType<AIClashDestroy>(tag.ArgumentExpressions);
        // The 1/1 passes the LIFE_INF 3 filter and the 5/5 does not; the destroyed card moves from
        // in play to EnemyDestroyedCards.
        tag.ArgumentExpressions.Execute(owner, field, EnemyAI.EmptyPlayPtn, new AISituationInfo(owner, weak, null, AIOperationType.ATTACK));

        Assert.True(weak.IsDead);
        Assert.False(strong.IsDead);
        Assert.Equal(new[] { weak }, field.EnemyDestroyedCards);
        Assert.Equal(new[] { strong }, field.EnemyInplayCards);
    }

    [Fact]
    public void CrystalizeEnhanceAndChoiceTransformRegisterTheirCosts()
    {
        var field = new AIVirtualField();
        var card = Follower(field, 1, true, 1, 1);
        var crystalize = AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("Crystalize", "", "2, #100011010, 3");
        var enhance = AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("Enhance", "", "6, 9");
        var choice = AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("ChoiceTransform", "", "4");

        ((AICrystalize)crystalize.ArgumentExpressions).RegisterSelfToOwner(card, field);
        ((AIEnhance)enhance.ArgumentExpressions).RegisterSelfToOwner(card, field);
        ((AIChoiceTransform)choice.ArgumentExpressions).RegisterSelfToOwner(card, field, new Wizard.Script.AIConditionExpressions("IS_ON_FIELD"));

        // Crystalize "2, #100011010, 3" registers one entry with cost 2 and that card id, and
        // Enhance registers each of its costs.
        var info = Assert.Single(card.CrystalizeCostList);
        Assert.Equal((2, 100011010), (info.Cost, info.CardId));
        Assert.Equal(new[] { 6, 9 }, card.EnhanceCostList);
        // The ChoiceTransform entry keeps the IS_ON_FIELD condition passed in, which holds for
        // this in-play card, and its cost expression gives 4.
        Assert.True(card.ChoiceTransformCostList[0].CheckCondition(card, field, EnemyAI.EmptyPlayPtn, null));
        Assert.Equal(4f, card.ChoiceTransformCostList[0].Cost.EvalArg(card, EnemyAI.EmptyPlayPtn, field, null));
    }

    [Fact]
    public void SkillBuffDrawAndCannotUnderAttackTagsChangeTheOwner()
    {
        var field = new AIVirtualField();
        var card = Follower(field, 1, true, 1, 1);
        foreach (var words in new[] { ("ClashSkill", "GUARD"), ("BuffDraw", "2"), ("DamagedCantUnderAttack", "") })
        {
            AIPlayTagInitializingUtility.CreateAIPlayTagFromWords(words.Item1, "", words.Item2).ArgumentExpressions.Execute(card, field, EnemyAI.EmptyPlayPtn, null);
        }

        // DamagedCantUnderAttack with an empty argument already makes the undamaged 1/1
        // unattackable.
        Assert.True(card.IsGuard);
        Assert.Equal(2, field.VirtualDrawCount);
        Assert.True(card.IsCantUnderAttack(field.ParamQuery, null, null, field));
    }

    [Fact]
    public void AttackableCountGoesToTheSelectedTargetsOnly()
    {
        var field = new AIVirtualField();
        var actor = Follower(field, 1, true, 1, 1);
        var target = Follower(field, 2, true, 1, 1);
        var other = Follower(field, 3, true, 1, 1);

        // Only the situation's selected target is raised to 2; other keeps its count of 1.
        AIAttackableCountSimulationUtility.ExecuteChangeAttackableCountTargetSelect(2, AIScriptTokenArgType.SELECTED_TARGET, new AISituationInfo(actor, target, null, AIOperationType.PLAY));

        Assert.Equal(2, target.AttackableCount);
        Assert.Equal(1, other.AttackableCount);
    }

    [Fact]
    public void FieldDifferenceFindsSummonedLeftAndBuffedCards()
    {
        var prev = new AIVirtualField();
        Follower(prev, 1, true, 1, 1);
        Follower(prev, 2, false, 1, 1);
        var current = prev.Clone();
        current.EnemyInplayCards[0].RemoveCard(null, AIRemovalType.Destroy, true);
        current.AllyInplayCards[0].Buff(1, 1, false);
        var summoned = Follower(current, 4, true, 2, 2);

        // current differs from prev in three ways: the enemy is destroyed, the ally is buffed
        // once, and a new follower is added.
        var diff = AIFieldDifferenceDetector.DetectVirtualFieldDifference(prev, current);

        Assert.Same(summoned, diff.NewAddedInplayCardsWithInplayIndex.Single().first);
        Assert.Equal(2, diff.NewAddedInplayCardsWithInplayIndex.Single().second);
        // The left card is identified by CardIndex 2, the destroyed enemy.
        Assert.Equal(2, diff.NewLeftInplayCardList.Single().CardIndex);
        // The buffed ally's buff count changed by 1.
        Assert.Equal(1, diff.BuffCountChangedInplayCardList.Single().second);
    }

    [Fact]
    public void PreprocessRecordsAndBuffInfosAreCountedPerCard()
    {
        var field = new AIVirtualField();
        var owner = Follower(field, 1, true, 1, 1);
        var situation = new AISituationInfo(owner, AIOperationType.PLAY);
        situation.PreprocessRecorder.AddRecord(new AISinglePreprocessRecord(owner, AIScriptTokenArgType.WHEN_PLAY) { EarthRiteCount = 2 });
        situation.PreprocessRecorder.AddRecord(new AISinglePreprocessRecord(owner.Clone(field), AIScriptTokenArgType.WHEN_PLAY) { EarthRiteCount = 1, NecromanceCount = 4 });
        var buffs = new AISimulationBuffInfoCollection();
        buffs.Add(owner, new AISimulationBuffInfo());
        buffs.UpdateBuffInfo(owner, 2, 1, true);

        // Records for the owner and for its clone both count, giving earth rite 2 + 1 = 3;
        // necromance 4 comes from the clone's record alone.
        Assert.Equal(3, AIGetPreprocessInformationUtility.GetEarthRiteCount(owner, situation));
        Assert.Equal(4, AIGetPreprocessInformationUtility.GetNecromanceCount(owner, situation));
        // UpdateBuffInfo with true records 2 attack and 1 life as temporary buffs, and the 2
        // attack also goes into the total.
        Assert.Equal((2, 1, 2), (buffs.GetBuffInfo(0).TotalAttackBuff, buffs.GetBuffInfo(0).TempLifeBuff, buffs.GetBuffInfo(0).TempAttackBuff));
    }

    [Fact]
    public void DelayTurnEndPolicyTakesTheFirstPassingPolicy()
    {
        var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
        var leader = ai.CurrentVirtualField.AllyClass;
        ai.DelayTurnEndTimePolicies.AddPolicy(new AIPolicyData(AIPolicyType.DelayTurnEndTime, "OWN_LIFE < 10", "3"));
        ai.DelayTurnEndTimePolicies.AddPolicy(new AIPolicyData(AIPolicyType.DelayTurnEndTime, "", "1.5"));
        ai.DelayTurnEndTimePolicies.AddPolicy(new AIPolicyData(AIPolicyType.DelayTurnEndTime, "", "9"));

        // At the leader's starting life the first policy fails and the first empty condition
        // passes, so 1.5 wins over 9.
        Assert.Equal(1.5f, ai.GetTurnEndDelay(leader));
        leader.Life = 5;
        // Life 5 passes the first policy, which now takes precedence.
        Assert.Equal(3f, ai.GetTurnEndDelay(leader));
    }

    [Fact]
    public void SettingDataKeepsTheFirstRow()
    {
        var set = new PracticeAISettingDataSet();
        set.AddData(new PracticeAISettingData("1,2,30,4,5,6,20".Split(',')));
        set.AddData(new PracticeAISettingData("1,2,99,4,5,6,20".Split(',')));
        set.AddData(new PracticeAISettingData("1,3,31,4,5,6, ".Split(',')));

        // The first two columns form the key, and the repeated key (1, 2) keeps the first row's
        // 30, not 99.
        Assert.Equal(30, set.GetSettingData(1, 2).DeckId);
        // A blank last column reads as MaxLife 0.
        Assert.Equal(0, set.GetSettingData(1, 3).MaxLife);
    }

    [Fact]
    public void BarrierSimulationCutsAndClipsDamage()
    {
        var field = new AIVirtualField();
        var card = Follower(field, 1, true, 1, 5);
        var targets = new List<AIVirtualCard> { card };
        AIBarrierSimulationUtility.AddBarrierToAll(targets, AIScriptTokenArgType.DAMAGE_CUT, AIScriptTokenArgType.SPELL_DAMAGE, 2, true);
        AIBarrierSimulationUtility.AddBarrierToAll(targets, AIScriptTokenArgType.DAMAGE_CUT, AIScriptTokenArgType.SPELL_DAMAGE, 2, true);
        List<AIRemoveBarrierSimulationInfo> simList = null;
        AIBarrierSimulationUtility.AddRemoveBarrierInfoToTargets(ref simList, targets, card, EnemyAI.EmptyPlayPtn, field, null, AIScriptTokenArgType.DAMAGE_CLIP, 1);

        // Two identical DAMAGE_CUT 2 barriers still take only 2 off spell damage, so 5 becomes 3;
        // attack damage is untouched.
        Assert.Equal(3, card.BarrierInfoCollection.SimulateDamageAmount(5, AIDamageType.Spell));
        Assert.Equal(5, card.BarrierInfoCollection.SimulateDamageAmount(5, AIDamageType.Attack));
        // The DAMAGE_CLIP goes into the new simulation list created from null and clips attack
        // damage of 5 to 1 there, not on the card's own barriers.
        Assert.Equal(1, Assert.Single(simList).SimulateDamageAmount(5, AIDamageType.Attack));
    }
}
