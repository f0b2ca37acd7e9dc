/*
 * Checks the card filters that skills use to narrow their targets. Some tests call filter classes
 * directly on hand-built card arrays. Others activate skills whose target strings
 * SkillFilterCreator turns into filters, then read the processor's last target list. Cards come
 * from the inherited SkillsWorld helpers after the constructor has set up a battle.
 */
using System.Linq;
using Wizard.Battle;
using Xunit;

/// <summary>Skill card filters pick the cards their code says.</summary>
public class SkillsFilterTests : SkillsWorld
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test starts from its own battle and no
    /// grant from another test is left behind.
    /// </summary>
    public SkillsFilterTests() { Battle(); }

    [Fact]
    public void KindFiltersPickUnitsFieldsAndNotChantFields()
    {
        var unit = Card(Me, null);
        var field = Card(Me, null, type: CardBasePrm.CharaType.FIELD);
        var chant = Card(Me, null, type: CardBasePrm.CharaType.CHANT_FIELD);
        // The class card is included to show that only the unit-and-class filter lets it through.
        // The chant field is kept out of the first filter but picked by the field filter, together
        // with the plain field.
        var cards = new IReadOnlyBattleCardInfo[] { unit, field, chant, Me.Class };
        var option = new SkillOptionValue("");

        Assert.Equal(new IReadOnlyBattleCardInfo[] { unit, field }, new SkillUnitAndNotChantField().Filtering(cards, option));
        Assert.Equal(new IReadOnlyBattleCardInfo[] { unit, Me.Class }, new SkillUnitAndClassFilter().Filtering(cards, option));
        Assert.Equal(new IReadOnlyBattleCardInfo[] { field, chant }, new SkillFieldFilter().Filtering(cards, option));
    }

    [Fact]
    public void AbilityFilterReadsWhatASkillGaveAndUnknownOperatorsPickNothing()
    {
        var quick = Card(Me, Me.HandCardList);
        var plain = Card(Me, null);
        // The activated skill targets "hand", so only the card placed in the hand list gains
        // quick. The card with no zone stays without it, and "!=" picks that one.
        Processor.Activate(SkillOf(Card(Me, null, "quick", "", "hand")));
        var cards = new IReadOnlyBattleCardInfo[] { quick, plain };

        Assert.Equal(new[] { quick }, new SkillAbilityQuickFilter("=").Filtering(cards, null));
        Assert.Equal(new[] { plain }, new SkillAbilityQuickFilter("!=").Filtering(cards, null));
        // An operator the filter does not know yields an empty result rather than every card.
        Assert.Empty(new SkillAbilityQuickFilter(">").Filtering(cards, null));
    }

    [Fact]
    public void TargetStringsPickZoneAndSideThenNarrowByCardFilters()
    {
        // "inplay_other_self" reaches the owner's other in-play cards but not the owner, so mine
        // is the only target and gains killer.
        var owner = Card(Me, Me.InPlayCards, "killer", "", "inplay_other_self");
        var mine = Card(Me, Me.InPlayCards);
        var foeUnit = Card(Foe, Foe.HandCardList);
        var foeSpell = Card(Foe, Foe.HandCardList, type: CardBasePrm.CharaType.SPELL);
        var guard = Card(Foe, Foe.InPlayCards, "guard", "", "self");
        var plain = Card(Foe, Foe.InPlayCards);

        Processor.Activate(SkillOf(owner));
        Assert.Equal(new[] { mine }, Processor.LastTargetCards);
        Assert.True(mine.SkillApplyInformation.IsKiller);

        Processor.Activate(SkillOf(guard));
        // Each pair is a target string and the one card it must reach. The spell in the opponent's
        // hand is dropped by "unit". Guard passes "guard=" because its own skill granted it guard.
        // Plain is the opponent's in-play card without guard. Mine passes "buff_count>=1" through
        // the killer buff given above.
        var expected = new[] { ("hand_opponent&unit", foeUnit), ("inplay_both&guard=", guard), ("inplay_opponent&guard!=", plain),
            ("inplay_both&killer=&buff_count>=1", mine), ("class", Me.Class) };
        foreach (var (target, card) in expected)
        {
            // The skill owner has no zone and "add=0" changes no play points, so the skill serves
            // only to resolve its target string.
            Processor.Activate(SkillOf(Card(Me, null, "pp_modifier", "add=0", target)));
            Assert.Equal(new[] { card }, Processor.LastTargetCards);
        }
        // An unknown side word and an unknown filter name both make the creator return null
        // instead of a filter.
        Assert.Null(SkillFilterCreator.CreateTargetFilter("inplay_nobody"));
        Assert.Null(SkillFilterCreator.CreateTargetFilter("hand&wings="));
    }

    [Fact]
    public void ChantCountFilterReadsItsThresholdFromTheSkillOption()
    {
        var low = Card(Me, null);
        var high = Card(Me, null);
        low.ChantCount = 1;
        high.ChantCount = 3;
        var filter = new SkillParameterChantCountFilter("count", ">=");

        // With count=2 and ">=", low (1) fails and high (3) passes. Lowering the threshold to 1
        // lets both through, in input order.
        Assert.Equal(new[] { high }, filter.Filtering(new IReadOnlyBattleCardInfo[] { low, high }, new SkillOptionValue("count=2")));
        Assert.Equal(new[] { low, high }, filter.Filtering(new IReadOnlyBattleCardInfo[] { low, high }, new SkillOptionValue("count=1")));
    }

    [Fact]
    public void StrictDestroyCountsDestroyedCardsButNotBanishedOnes()
    {
        var destroyed = Card(Me, Me.InPlayCards);
        var banished = Card(Me, Me.InPlayCards);
        Me.CardManagement(destroyed, Processor, BattlePlayerBase.CARD_MANAGEMENT.DESTROY, false);
        Me.CardManagement(banished, Processor, BattlePlayerBase.CARD_MANAGEMENT.BANISH, false);
        var cards = new IReadOnlyBattleCardInfo[] { destroyed, banished };

        Assert.Equal(new[] { destroyed }, new SkillParameterStrictDestroyFilter("true").Filtering(cards, null));
        // Only the lowercase string is read as true here. "True" acts as false and picks the
        // banished card instead of the destroyed one.
        Assert.Equal(new[] { banished }, new SkillParameterStrictDestroyFilter("True").Filtering(cards, null));
    }

    [Fact]
    public void RarityMaxPicksTheRarestCard()
    {
        var common = Card(Me, null);
        var legend = Card(Me, null);
        common.BaseParameter.Rarity = 1;
        legend.BaseParameter.Rarity = 4;
        // The life of the common card was changed; rarity, not that count, decides.
        Processor.Activate(SkillOf(Card(Me, null, "powerup", "life=1")), new[] { common });

        // "max" keeps the card with the highest rarity, 4 over 1, as a single-element result.
        Assert.Equal(new[] { legend }, new SkillParameterRarityFilter(0, "max").Filtering(new IReadOnlyBattleCardInfo[] { common, legend }, null));
    }
}
