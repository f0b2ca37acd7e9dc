/*
 * Runs single skills through the skill processor in a non-network battle. It checks their effects
 * on cards, zones, logs and player counts, and that Stop or a lose skill takes those effects back.
 * Each test builds cards with Card, giving an owner side, a zone list, and optionally a skill
 * name, option, target string and timing. SkillOf gets the card's skill to activate. Targets come
 * from the target string unless an array is passed. Run executes skills queued during activation,
 * such as those at the attach-ability timing. Log collects battle log lines, and several tests
 * match them exactly.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>Skill_* classes built from a card's skill parameters and run by the skill processor.</summary>
public class SkillsTests : SkillsWorld
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test runs in its own battle.
    /// </summary>
    public SkillsTests() { Battle(); }

    /// <summary>
    /// Each row gives a skill name, its option, the ability key it grants and how many buff entries
    /// the grant adds. Keys append the option's type after a colon. cant_activate_fanfare with no
    /// option still reads ":all". random_attack and remove_by_banish add no buff entry.
    /// </summary>
    [Theory]
    [InlineData("quick", "", "quick", 1)]
    [InlineData("rush", "", "rush", 1)]
    [InlineData("sneak", "", "sneak", 1)]
    [InlineData("killer", "", "killer", 1)]
    [InlineData("shield", "type=spell", "shield:spell", 1)]
    [InlineData("not_be_attacked", "", "not_be_attacked", 1)]
    [InlineData("untouchable", "", "untouchable", 1)]
    [InlineData("attract_skill_target", "", "attract_skill_target", 1)]
    [InlineData("attack_by_life", "type=attack", "attack_by_life:attack", 1)]
    [InlineData("cant_activate_fanfare", "", "cant_activate_fanfare:all", 1)]
    [InlineData("remove_by_destroy", "", "remove_by_destroy", 1)]
    [InlineData("random_attack", "", "random_attack", 0)]
    [InlineData("remove_by_banish", "", "remove_by_banish", 0)]
    [InlineData("guard", "", "guard", 1)]
    [InlineData("drain", "", "drain", 1)]
    [InlineData("indestructible", "", "indestructible", 1)]
    [InlineData("ignore_guard", "", "ignore_guard", 1)]
    public void GrantSkillGivesAbilityOnStartAndTakesItBackOnStop(string skillName, string option, string ability, int buffs)
    {
        // The owner is in play and targets "hand", so only the card in the hand list receives the
        // grant.
        var owner = Card(Me, Me.InPlayCards, skillName, option, "hand");
        var target = Card(Me, Me.HandCardList);

        Processor.Activate(SkillOf(owner));
        Assert.Equal(1, target.SkillApplyInformation.GrantCount(ability));
        Assert.Equal(buffs, target.BuffInfoList.Count);

        // Stop must remove both the grant and any buff entry it added, bringing the count back to
        // 0.
        Processor.Stop(SkillOf(owner));
        Assert.Equal(0, target.SkillApplyInformation.GrantCount(ability));
        Assert.Empty(target.BuffInfoList);
    }

    [Fact]
    public void QuickLogsOneGainAndRegistersTheTargetsAttachAbilitySkills()
    {
        var owner = Card(Me, Me.InPlayCards, "quick", "", "hand");
        var target = Card(Me, Me.HandCardList, "rush", "", "self", SkillCollectionBase.TIMING_WHEN_ATTACH_ABILITY);

        Processor.Activate(SkillOf(owner));
        // The owner sits in play, outside the "hand" target, so exactly one gain line is written,
        // for the target.
        Assert.Equal(new[] { "gain [" + target.Index + "] Quick" }, Log);

        // The grant queues the target's rush skill at the attach-ability timing, and that skill
        // runs only on Run.
        Processor.Run();
        Assert.True(target.SkillApplyInformation.IsRush);
    }

    [Fact]
    public void ReflectionNeedsATargetOptionAndIsTakenBack()
    {
        var none = Card(Me, Me.InPlayCards, "reflection", "type=damage", "self");
        // The option has a type but no target, so no reflection is added.
        Processor.Activate(SkillOf(none));
        Assert.Empty(none.SkillApplyInformation.Reflections);

        var owner = Card(Me, Me.InPlayCards, "reflection", "target=opponent&type=damage", "self");
        Processor.Activate(SkillOf(owner));
        Assert.Equal("opponent", owner.SkillApplyInformation.Reflections.Single().Target);
        Processor.Stop(SkillOf(owner));
        Assert.Empty(owner.SkillApplyInformation.Reflections);
    }

    [Fact]
    public void LosingTheSkillTakesTheGrantBackAndLaterStopLeavesOtherGrants()
    {
        var quick = Card(Me, Me.InPlayCards, "quick", "", "hand");
        var lose = Card(Me, Me.InPlayCards, "lose", "", "hand");
        var otherQuick = Card(Me, Me.InPlayCards, "quick", "", "hand");
        var target = Card(Me, Me.HandCardList);

        Processor.Activate(SkillOf(quick));
        Processor.Activate(SkillOf(lose));
        // After lose, the earlier quick grant and its buff entry are gone from the target.
        Assert.False(target.SkillApplyInformation.IsQuick);
        Assert.Empty(target.BuffInfoList);

        // A second quick grants again. Stopping the first quick must not remove this later grant,
        // so the count stays at 1.
        Processor.Activate(SkillOf(otherQuick));
        Processor.Stop(SkillOf(quick));
        Assert.Equal(1, target.SkillApplyInformation.GrantCount("quick"));
    }

    [Fact]
    public void ACardThatLostItsSkillsNoLongerRunsThem()
    {
        var target = Card(Me, Me.HandCardList, "rush", "", "self", SkillCollectionBase.TIMING_WHEN_ATTACH_ABILITY);
        Processor.Activate(SkillOf(Card(Me, Me.InPlayCards, "lose", "", "hand")));
        // lose removes the target's own skills.
        Assert.Empty(target.Skills);

        Processor.Activate(SkillOf(Card(Me, Me.InPlayCards, "quick", "", "hand")));
        Processor.Run();
        // Because the rush skill at the attach-ability timing is gone, gaining quick triggers
        // nothing more.
        Assert.True(target.SkillApplyInformation.IsQuick);
        Assert.False(target.SkillApplyInformation.IsRush);
    }

    [Fact]
    public void PowerDownLowersAttackNotBelowZeroAndLifeAndDestroysAtZeroLife()
    {
        var owner = Card(Me, Me.InPlayCards, "power_down", "offense=-3&life=-2", "inplay_opponent");
        var strong = Card(Foe, Foe.InPlayCards);
        var weak = Card(Foe, Foe.InPlayCards);
        strong.Atk = 5;
        weak.Life = 2;

        // Against offense -3 and life -2, strong goes from 5 to 2 attack and from 3 to 1 life.
        // Weak drops from 2 attack to 0, not -1, and its life 2-2=0 kills it. The dead card moves
        // from play to the cemetery list, so only strong keeps a buff entry.
        Processor.Activate(SkillOf(owner));
        Assert.Equal(new[] { 2, 1 }, new[] { strong.Atk, strong.Life });
        Assert.Equal(0, weak.Atk);
        Assert.True(weak.IsDead);
        Assert.Equal(new[] { strong }, Foe.InPlayCards);
        Assert.Contains(weak, Foe.SkillInfoCemeterys);
        Assert.Single(strong.BuffInfoList);
    }

    [Fact]
    public void CostChangeAndAttackCountAreTakenBackOnStopAndOnLose()
    {
        var cost = Card(Me, Me.InPlayCards, "cost_change", "add=-2", "hand");
        var attacks = Card(Me, Me.InPlayCards, "attack_count", "count=3", "hand");
        var target = Card(Me, Me.HandCardList);
        var cheap = Card(Me, Me.HandCardList);
        target.Cost = 5;
        cheap.Cost = 1;

        Processor.Activate(SkillOf(cost));
        Processor.Activate(SkillOf(attacks));
        // add=-2 takes 5 to 3 and 1 to 0, not -1. attack_count=3 sets the maximum attacks to 3.
        Assert.Equal(new[] { 3, 0 }, new[] { target.Cost, cheap.Cost });
        Assert.Equal(3, target.MaxAttackableCount);

        Processor.Stop(SkillOf(cost));
        // Stop restores cheap to 1, not 0+2=2, so the original cost comes back rather than the
        // change being reversed by addition.
        Assert.Equal(new[] { 5, 1 }, new[] { target.Cost, cheap.Cost });
        Processor.Activate(SkillOf(cost));
        // A lose on the hand takes back the reapplied cost change, resets the attack count to 1
        // and clears every buff entry.
        Processor.Activate(SkillOf(Card(Me, Me.InPlayCards, "lose", "", "hand")));
        Assert.Equal(new[] { 5, 1 }, new[] { target.Cost, cheap.Cost });
        Assert.Equal(1, target.MaxAttackableCount);
        Assert.Empty(target.BuffInfoList);
    }

    [Fact]
    public void AttachSkillGivesTheTargetASkillThatRunsOnItAndStopTakesBoth()
    {
        // The option carries the attached skill's name, timing, target and option, with ':' in
        // place of '=' inside the nested option. "inplay_other_self" hands it to the other in-play
        // card, not to the owner.
        var owner = Card(Me, Me.InPlayCards, "attach_skill", "skill=shield&skill_timing=when_play&skill_target=self&skill_option=type:spell", "inplay_other_self");
        var target = Card(Me, Me.InPlayCards);

        Processor.Activate(SkillOf(owner));
        var attached = Assert.IsType<Skill_shield>(target.Skills.Single());
        Assert.Same(SkillOf(owner), attached.GetAttachSkill);
        Assert.Equal(new[] { owner.CardId }, target.SkillApplyInformation.AttachedSkillsInfo.OwnerCardIdList);
        // The owner keeps only its own attach_skill.
        Assert.Empty(owner.Skills.Skip(1));

        // The attached skill targets "self", so activating it grants shield:spell to the card it
        // sits on.
        Processor.Activate(attached);
        Assert.Equal(1, target.SkillApplyInformation.GrantCount("shield:spell"));

        // Stopping the owner removes the attached skill, its grant, its buff entry and the
        // recorded owner id.
        Processor.Stop(SkillOf(owner));
        Assert.Empty(target.Skills);
        Assert.Equal(0, target.SkillApplyInformation.GrantCount("shield:spell"));
        Assert.Empty(target.BuffInfoList);
        Assert.Empty(target.SkillApplyInformation.AttachedSkillsInfo.OwnerCardIdList);
    }

    [Fact]
    public void ConsumeEpModifierLetsTheSidesUnitsEvolveFreeWhileItHolds()
    {
        var owner = Card(Me, Me.InPlayCards, "consume_ep_modifier", "", "self");
        var mine = Card(Me, Me.HandCardList);
        var foes = Card(Foe, Foe.HandCardList);
        Assert.False(DetailPanelControl.IsNeedNoConsumeEp(mine));

        Processor.Activate(SkillOf(owner));
        Assert.True(DetailPanelControl.IsNeedNoConsumeEp(mine));
        // Only the owner's side is affected; the opponent's hand card still needs evolution
        // points.
        Assert.False(DetailPanelControl.IsNeedNoConsumeEp(foes));
        Assert.True(BuffDetailInfoUI.NeedNoConsumeEpText(owner));

        Processor.Stop(SkillOf(owner));
        Assert.False(DetailPanelControl.IsNeedNoConsumeEp(mine));
        Assert.Empty(owner.BuffInfoList);
    }

    [Fact]
    public void TokenDrawModifierPutsTheTokensInTheHandItNames()
    {
        var token = Card(Me, null);
        // target=opponent sends both tokens to the opponent's hand even though the owner belongs
        // to Me.
        var owner = Card(Me, Me.InPlayCards, "token_draw_modifier", "token_id=" + token.CardId + "&repeat_count=2&target=opponent", "self");

        Processor.Activate(SkillOf(owner));
        Assert.Equal(new[] { token.CardId, token.CardId }, Foe.HandCardList.Select(c => c.CardId));
        Assert.Empty(Me.HandCardList);
        // The owner's single buff entry names the token draw skill as its source.
        Assert.IsType<Skill_token_draw_modifier>(owner.BuffInfoList.Single().SkillFrom);
    }

    [Fact]
    public void FusionTakesTheOtherOwnHandCardsIntoTheFusingCard()
    {
        var owner = Card(Me, Me.HandCardList, "fusion", "", "hand_other_self");
        var material = Card(Me, Me.HandCardList);
        Assert.True(owner.HasFusionSkill);

        // The opponent's card is passed as a target but is left out, as is the owner. Only
        // material is fused into the owner and leaves the hand.
        Processor.Activate(SkillOf(owner), new[] { owner, material, Card(Foe, Foe.HandCardList) });
        Assert.Equal(new[] { material }, owner.SkillApplyInformation.FusedCards);
        Assert.Equal(new[] { owner }, Me.HandCardList);
        Assert.Single(Foe.HandCardList);
    }

    [Fact]
    public void CopiedSkillGivesItsAbilityAsACopiedBuffAndStopTakesItBack()
    {
        var owner = Card(Me, Me.InPlayCards, "copy", "skill=rush", "hand");
        var target = Card(Me, Me.HandCardList);

        Processor.Activate(SkillOf(owner));
        Assert.True(target.SkillApplyInformation.IsRush);
        var buff = target.BuffInfoList.Single();
        Assert.True(buff.IsCopied);
        // The buff's source is a SkillBaseCopy holding the copied skill type, not a rush skill
        // object.
        Assert.Equal("rush", Assert.IsType<SkillBaseCopy>(buff.SkillFrom).SkillType);
        Assert.True(BuffDetailInfoUI.NeedBuffDetailText(target));

        Processor.Stop(SkillOf(owner));
        Assert.False(target.SkillApplyInformation.IsRush);
        Assert.Empty(target.BuffInfoList);
    }

    [Fact]
    public void BanishRemovesCardsFromEveryZoneLogsThemAndCountsASpellAttack()
    {
        var owner = Card(Me, Me.InPlayCards, "banish", "", "hand");
        var inHand = Card(Me, Me.HandCardList);
        // The spell attack count is read first, so later reads can be compared against it.
        var attacks = NtLogManager.getNtAttackTimes(true, NtLogManager.ATTACK_TIMES_TYPE.SPELL);

        Processor.Activate(SkillOf(owner));
        Assert.Equal(new[] { inHand }, Me.BanishedCards);
        Assert.True(inHand.IsDestroyedBySkill);
        Assert.Contains("banish_hand [" + inHand.Index + "] True", Log);
        // Own cards only: no attack is counted.
        Assert.Equal(attacks, NtLogManager.getNtAttackTimes(true, NtLogManager.ATTACK_TIMES_TYPE.SPELL));

        var foeInPlay = Card(Foe, Foe.InPlayCards);
        var foeInDeck = Card(Foe, Foe.DeckCardList);
        // With opponent cards in play and in the deck as explicit targets, the in-play card logs a
        // death line and the deck card a banish_deck line. The opponent's deck change event fires
        // once, and one spell attack is counted.
        Processor.Activate(SkillOf(owner), new[] { foeInPlay, foeInDeck });
        Assert.Equal(new[] { foeInPlay, foeInDeck }, Foe.BanishedCards);
        Assert.Contains("death [" + foeInPlay.Index + "] ", Log);
        Assert.Contains("banish_deck [" + foeInDeck.Index + "] False", Log);
        Assert.Equal(1, Foe.DeckChangeEventCount);
        Assert.Equal(attacks + 1, NtLogManager.getNtAttackTimes(true, NtLogManager.ATTACK_TIMES_TYPE.SPELL));
    }

    [Fact]
    public void OpenBanishOfADeckCardShowsItsNumbers()
    {
        var owner = Card(Me, Me.InPlayCards, "banish", "is_open=true", "deck");
        var inDeck = Card(Me, Me.DeckCardList);

        Processor.Activate(SkillOf(owner));
        // With is_open=true, the banished deck card's view shows its life, the default 3.
        Assert.Equal(3, ((BattleCardView)inDeck.BattleCardView).ShownLife);
        Assert.Contains("banish_deck [" + inDeck.Index + "] True", Log);
    }

    [Fact]
    public void CountSkillsChangeRallySkyboundSuperSkyboundAndUnionBurstCounts()
    {
        var target = Card(Me, Me.InPlayCards);
        foreach (var each in new[] { "change_rally_count|add_rally_count=2", "change_skybound_art_count|gain_skybound_art_count=2",
            "change_super_skybound_art_count|gain_super_skybound_art_count=3", "change_union_burst_count|gain_union_burst_count=4" })
        {
            // Each entry splits at '|' into a skill name and its option.
            var parts = each.Split('|');
            Processor.Activate(SkillOf(Card(Me, Me.InPlayCards, parts[0], parts[1])), new[] { target });
        }
        // Rally adds 2 to the player's count from 0. The art and burst counts fall by the gained
        // amount, reading -2, -3 and -4.
        Assert.Equal(2, Me.RallyCount);
        Assert.Equal(-2, target.SkillApplyInformation.SkyboundArtCount);
        Assert.Equal(-3, target.SkillApplyInformation.SuperSkyboundArtCount);
        Assert.Equal(-4, target.SkillApplyInformation.UnionBurstCount);
    }

    [Fact]
    public void VirtualBattleSkipsSkyboundArtCountButNotUnionBurstCount()
    {
        Mgr.IsVirtualBattle = true;
        var target = Card(Me, Me.InPlayCards);
        Processor.Activate(SkillOf(Card(Me, null, "change_skybound_art_count", "gain_skybound_art_count=2")), new[] { target });
        Processor.Activate(SkillOf(Card(Me, null, "change_union_burst_count", "gain_union_burst_count=2")), new[] { target });
        // In a virtual battle the skybound art count stays at 0, while the union burst count still
        // falls to -2.
        Assert.Equal(0, target.SkillApplyInformation.SkyboundArtCount);
        Assert.Equal(-2, target.SkillApplyInformation.UnionBurstCount);
    }

    [Fact]
    public void WhiteRitualStackIsChangedOnTheNewestStackCardAndAtZeroItIsDestroyed()
    {
        var older = Card(Me, Me.InPlayCards, "stack_white_ritual", "add=2", "self");
        var newest = Card(Me, Me.InPlayCards, "stack_white_ritual", "add=1", "self");
        // The tribe is added after the cards are built but before their skills run.
        older.BaseParameter.Tribes.Add(CardBasePrm.TribeType.WHITE_RITUAL);
        newest.BaseParameter.Tribes.Add(CardBasePrm.TribeType.WHITE_RITUAL);
        Processor.Activate(SkillOf(older));
        Processor.Activate(SkillOf(newest));

        var change = Card(Me, null, "change_white_ritual_stack", "add=-1");
        // add=-1 changes only the newest stack card, from 1 to 0. That card dies, and its death is
        // the last log line; older keeps 2.
        Processor.Activate(SkillOf(change), new BattleCardBase[0]);
        Assert.Equal(2, older.SkillApplyInformation.WhiteRitualCount);
        Assert.Equal(0, newest.SkillApplyInformation.WhiteRitualCount);
        Assert.True(newest.IsDead);
        Assert.Contains(newest, Me.SkillInfoCemeterys);
        Assert.Equal("death [" + newest.Index + "] ", Log.Last());

        // With newest dead, the next change reaches older instead: 2+2=4.
        Processor.Activate(SkillOf(Card(Me, null, "change_white_ritual_stack", "add=2")), new BattleCardBase[0]);
        Assert.Equal(4, older.SkillApplyInformation.WhiteRitualCount);
        Assert.Equal("give_white_ritual [" + older.Index + "] 2", Log.Last());
    }

    [Fact]
    public void RandomArraySpreadsTheSumOverSlotsUpToTheCap()
    {
        // random_range=3, max=2 and sum=5 ask for three slots, each holding 1 or 2 and summing to
        // 5, such as 2, 2, 1. One selected index is recorded per pick, making 5.
        var owner = Card(Me, Me.InPlayCards, "random_array", "random_range=3&max=2&sum=5&show_battle_log=true", "self");
        Processor.Activate(SkillOf(owner));

        var counts = owner.SkillApplyInformation.SkillRandomArrays.Single();
        Assert.Equal(5, counts.Sum());
        Assert.All(counts, c => Assert.InRange(c, 1, 2));
        Assert.Equal(5, ((Skill_random_array)SkillOf(owner)).SelectedIndex[owner].Count);
        // show_battle_log=true writes exactly one log line.
        Assert.StartsWith("random_array", Log.Single());
    }

    [Fact]
    public void DistinctRandomArrayDropsPicksWhenEverySlotWasUsed()
    {
        // With range 2, a cap of 3, sum 2 and distinct picks, the first activation fills both
        // slots once. The second finds every slot used and drops its picks, giving 0, 0.
        var owner = Card(Me, Me.InPlayCards, "random_array", "random_range=2&max=3&sum=2&is_random_distinct=true", "self");
        Processor.Activate(SkillOf(owner));
        Processor.Activate(SkillOf(owner));

        Assert.Equal(new[] { 1, 1 }, owner.SkillApplyInformation.SkillRandomArrays[0]);
        Assert.Equal(new[] { 0, 0 }, owner.SkillApplyInformation.SkillRandomArrays[1]);
        Processor.Stop(SkillOf(owner));
        // Stop clears the selected indexes.
        Assert.Empty(((Skill_random_array)SkillOf(owner)).SelectedIndex);
    }

    [Fact]
    public void RepeatSkillIsGivenOnceToClassCardsOnly()
    {
        var owner = Card(Me, Me.InPlayCards, "repeat_skill", "repeat_type=when_destroy", "self");
        var unit = Card(Me, Me.InPlayCards);
        // The skill is given the class and a unit, then the class alone again.
        Processor.Activate(SkillOf(owner), new BattleCardBase[] { Me.Class, unit });
        Processor.Activate(SkillOf(owner), new BattleCardBase[] { Me.Class });

        // Two activations still leave a single repeat entry on the class, with target "unit". The
        // unit gets none, and the first log line records the gain with the unit's index.
        var repeat = Me.Class.SkillApplyInformation.RepeatSkillTimingList.Single();
        Assert.Equal("when_destroy", repeat.Timing);
        Assert.Equal("unit", repeat.Target);
        Assert.Empty(unit.SkillApplyInformation.RepeatSkillTimingList);
        Assert.Equal("gain [-1," + unit.Index + "] RepeatLastWord", Log.First());
    }
}
