/*
 * Checks the skills that have network variants. It covers which Skill_* or NetworkSkill_* class a
 * battle builds, and what each skill does to cards, decks and player counts. There is no
 * constructor: each test calls Battle itself, passing network: true where a network variant is
 * under test. Network tests put entries into NetMgr.networkBattleData's receive data before
 * activating an opponent's skill, and expect the result to follow those entries rather than local
 * choices; some also check what is registered for sending. Processor.Activate applies a skill, to
 * given targets or to those its target string finds. Run executes the skills that activation
 * queued, and Stop takes a skill's effects back.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The Skill_* bases written for the NetworkSkill_* files, and each network variant run through its base.</summary>
public class SkillsNetworkTests : SkillsWorld
{
    [Fact]
    public void NetworkBattleBuildsTheNetworkVariantOfEverySkillThatHasOne()
    {
        Battle(network: true);
        var names = new[] { "invoke_skill", "killer", "lose", "metamorphose", "not_be_attacked", "play_count_change", "possess_ep_modifier",
            "powerup", "pp_modifier", "quick", "random_array", "reflection", "remove_by_banish", "remove_by_destroy", "rush", "select", "shield",
            "sneak", "special_lose", "special_win", "stack_white_ritual", "trigger", "unite", "untouchable", "update_deck", "return_card" };
        foreach (var name in names)
        {
            // Each listed name must produce the class named "NetworkSkill_" plus that name while
            // the battle is networked.
            Assert.Equal("NetworkSkill_" + name, SkillOf(Card(Me, null, name)).GetType().Name);
        }
        // banish is not in the list and still builds the plain class in a network battle.
        Assert.IsType<Skill_banish>(SkillOf(Card(Me, null, "banish")));

        // A second Battle call without network replaces the world, and the same skill name then
        // yields the plain class.
        Battle();
        Assert.IsType<Skill_quick>(SkillOf(Card(Me, null, "quick")));
    }

    [Fact]
    public void SelectChoosesCardsThatALaterSkillTargets()
    {
        Battle();
        var a = Card(Me, Me.HandCardList);
        var b = Card(Me, Me.HandCardList);
        // The select skill records b as chosen. The later powerup with target "chosen_cards" then
        // reaches only b, even though a sits in the same hand.
        Processor.Activate(SkillOf(Card(Me, null, "select")), new[] { b });
        Processor.Activate(SkillOf(Card(Me, null, "powerup", "offense=1&life=2", "chosen_cards")));
        // Cards start at attack 2 and life 3, so a keeps 2 and 3, while b gains 1 and 2 to reach 3
        // and 5 with one buff entry.
        Assert.Equal(new[] { 2, 3 }, new[] { a.Atk, a.Life });
        Assert.Equal(new[] { 3, 5 }, new[] { b.Atk, b.Life });
        Assert.Single(b.BuffInfoList);
    }

    [Fact]
    public void ReturnCardAndUniteMoveTargetsOutOfPlay()
    {
        Battle();
        var returned = Card(Foe, Foe.InPlayCards);
        Processor.Activate(SkillOf(Card(Me, null, "return_card")), new[] { returned });
        // The opponent's in-play card ends up as the only card in the opponent's hand.
        Assert.Equal(new[] { returned }, Foe.HandCardList);

        var owner = Card(Me, Me.InPlayCards, "unite");
        var part = Card(Me, Me.InPlayCards);
        // The owner is passed among its own targets. After uniting, it is alone in play with the
        // summed stats of both cards: attack 2+2=4 and life 3+3=6.
        Processor.Activate(SkillOf(owner), new[] { owner, part });
        Assert.Equal(new[] { owner }, Me.InPlayCards);
        Assert.Equal(new[] { 4, 6 }, new[] { owner.Atk, owner.Life });
    }

    [Fact]
    public void PlayerCountSkillsChangePpEpAndPlayCount()
    {
        Battle();
        // Points go to the side of the class card passed as target: Me gets 2 play points and the
        // opponent 1 evolution point. play_count_change needs no target and adds 3 to Me.
        Processor.Activate(SkillOf(Card(Me, null, "pp_modifier", "add=2")), new[] { Me.Class });
        var ep = SkillOf(Card(Me, null, "possess_ep_modifier", "add=1"));
        Processor.Activate(ep, new[] { Foe.Class });
        Processor.Activate(SkillOf(Card(Me, null, "play_count_change", "add=3")), new BattleCardBase[0]);
        Assert.Equal(new[] { 2, 1, 3 }, new[] { Me.Pp, Foe.Ep, Me.PlayCount });
        // Stopping the evolution-point skill takes its 1 point back, leaving the opponent at 0.
        Processor.Stop(ep);
        Assert.Equal(0, Foe.Ep);
    }

    [Fact]
    public void TriggerAndInvokeSkillRunTheTargetsSkillsOfThatTiming()
    {
        Battle();
        var target = Card(Me, Me.InPlayCards, "rush", "", "self", "when_evolve");
        // trigger names a timing in its option. The target's skill for that timing is queued and
        // only runs once Run is called.
        Processor.Activate(SkillOf(Card(Me, null, "trigger", "type=when_evolve")), new[] { target });
        Processor.Run();
        Assert.True(target.SkillApplyInformation.IsRush);

        var invoked = Card(Me, Me.InPlayCards, "sneak", "", "self", "when_fanfare");
        Processor.Activate(SkillOf(Card(Me, null, "invoke_skill", "invoke_type=when_fanfare")), new[] { invoked });
        Processor.Run();
        Assert.True(invoked.SkillApplyInformation.IsSneak);
        // invoke_skill also marks the invoked skill as having run.
        Assert.True(SkillOf(invoked).IsInvoked);
    }

    [Fact]
    public void SpecialWinAndLoseDecideTheBattleAndAreKeptForRecovery()
    {
        Battle(network: true);
        // An opponent's special_win means the player has not won, and no win effect is stored.
        Processor.Activate(SkillOf(Card(Foe, null, "special_win")), new BattleCardBase[0]);
        Assert.False(Mgr.IsPlayerWin);
        Assert.Null(NetMgr._specialWinVfx);

        // With recovery set, the opponent's special_lose still makes the player win and keeps the
        // win effect.
        Mgr.IsRecovery = true;
        Processor.Activate(SkillOf(Card(Foe, null, "special_lose")), new BattleCardBase[0]);
        Assert.True(Mgr.IsPlayerWin);
        Assert.NotNull(NetMgr._specialWinVfx);
    }

    [Fact]
    public void MetamorphoseTurnsTargetsIntoTheOptionCard()
    {
        Battle();
        // The id is taken from a throwaway card so that the option names a card the battle can
        // build.
        var into = Card(Me, null).BaseParameter.CardId;
        var target = Card(Foe, Foe.InPlayCards);
        Processor.Activate(SkillOf(Card(Me, null, "metamorphose", "card_id=" + into)), new[] { target });
        // The target is replaced in the opponent's play area by a card with that id. The old card
        // links to its replacement, which keeps the old index.
        Assert.Equal(into, Foe.InPlayCards.Single().BaseParameter.CardId);
        Assert.Same(Foe.InPlayCards.Single(), target.MetamorphoseCard);
        Assert.Equal(target.Index, target.MetamorphoseCard.Index);
    }

    [Fact]
    public void NetworkMetamorphoseOfTheOpponentTakesCandidatesFromTheServer()
    {
        Battle(network: true);
        var owner = Card(Foe, Foe.InPlayCards, "metamorphose", "target=deck");
        var targets = new[] { Card(Foe, Foe.InPlayCards), Card(Foe, Foe.InPlayCards), Card(Foe, Foe.InPlayCards) };
        var a = Card(Me, null).BaseParameter.CardId;
        var b = Card(Me, null).BaseParameter.CardId;
        // The server's unapproved list supplies two ids for three targets.
        NetMgr.networkBattleData.GetReceiveData().unapprovedList.Add(new CardDataModel { SkillKeyCardIdList = new List<int> { a, b } });

        var skill = (NetworkSkill_metamorphose)SkillOf(owner);
        Processor.Activate(skill, targets);
        Assert.Equal(new[] { a, b }, skill.MetamorphoseIdList);
        // Ids are handed out in target order, so the third target gets none and is not changed.
        // All three targets are still recorded for the deck validation check.
        Assert.Equal(new[] { a, b }, targets.Take(2).Select(t => t.MetamorphoseCard.BaseParameter.CardId));
        Assert.Null(targets[2].MetamorphoseCard);
        Assert.Equal(3, NetMgr._networkBattleSetupCardEventBase.MetamorphoseOptionTargetDeckValidateCards.Count);
    }

    [Fact]
    public void UpdateDeckAddsAndChangesDeckCards()
    {
        Battle();
        var token = Card(Me, null).BaseParameter.CardId;
        // repeat_count=2 adds two copies of the token to the owner's deck, which holds nothing
        // else here.
        Processor.Activate(SkillOf(Card(Me, null, "update_deck", "token_id=" + token + "&repeat_count=2")), new BattleCardBase[0]);
        Assert.Equal(new[] { token, token }, Me.DeckCardList.Select(c => c.BaseParameter.CardId));

        var deckCard = Card(Foe, Foe.DeckCardList);
        // With update_type=change, the targeted deck card is itself turned into the token instead
        // of tokens being added.
        Processor.Activate(SkillOf(Card(Me, null, "update_deck", "update_type=change&token_id=" + token, "deck")), new[] { deckCard });
        Assert.Equal(token, Foe.DeckCardList.Single().BaseParameter.CardId);
    }

    [Fact]
    public void NetworkUpdateDeckOfTheOpponentTakesTheHiddenCardFromTheServer()
    {
        Battle(network: true);
        var token = Card(Me, null).BaseParameter.CardId;
        var sent = Card(Me, null).BaseParameter.CardId;
        var updateDeck = SkillOf(Card(Foe, null, "update_deck", "token_id=" + token));
        // The server's card uses the opponent's next card index and is headed for the deck.
        NetMgr.networkBattleData.GetReceiveData().ReceiveCardList.Add(new CardDataModel
        {
            CardId = sent, Index = Foe.cardTotalNum, isOpponent = true,
            ToStateList = new List<NetworkBattleDefine.NetworkCardPlaceState> { NetworkBattleDefine.NetworkCardPlaceState.Deck },
        });
        Processor.Activate(updateDeck, new BattleCardBase[0]);
        // The opponent's deck receives the id the server sent, not the token named in the option.
        Assert.Equal(sent, Foe.DeckCardList.Single().BaseParameter.CardId);
    }

    [Fact]
    public void NetworkInvokeSkillMarksSkillsTheServerReportsInvoked()
    {
        Battle(network: true);
        var ranOnServer = Card(Foe, Foe.InPlayCards, "sneak", "", "self", "when_destroy");
        var other = Card(Foe, Foe.InPlayCards, "rush", "", "self", "when_destroy");
        SkillOf(ranOnServer).PublishedActiveSkillCount = 7;
        // The server reports the skill with published count 7 as invoked. The client must mark
        // that skill invoked without running it, while the other skill at the same timing runs
        // locally.
        NetMgr.networkBattleData.GetReceiveData().SkillConditionCheckList.Add(new CardDataModel { publishedActiveSkillCount = 7, IsInvoked = true });

        Processor.Activate(SkillOf(Card(Foe, null, "invoke_skill", "invoke_type=when_destroy")), new[] { ranOnServer, other });
        Processor.Run();
        Assert.True(SkillOf(ranOnServer).IsInvoked);
        Assert.False(ranOnServer.SkillApplyInformation.IsSneak);
        Assert.True(other.SkillApplyInformation.IsRush);
    }

    [Fact]
    public void NetworkPlayCountChangeAndWhiteRitualRegisterWhatToSend()
    {
        Battle(network: true);
        Processor.Activate(SkillOf(Card(Me, null, "play_count_change", "add=2")), new BattleCardBase[0]);
        // Activating registers exactly one RegisterPlayCountChange action for sending, for the
        // player side with a count of 2.
        var sent = (RegisterPlayCountChange)NetMgr.RegisterActionManager.Actions.Single();
        Assert.Equal(new object[] { true, 2 }, new object[] { sent.IsPlayer, sent.AddCount });

        var stack = Card(Me, Me.InPlayCards, "stack_white_ritual", "add=3", "self");
        Processor.Activate(SkillOf(stack));
        // The stack amount of 3 is recorded in the list keyed by true, the player side.
        Assert.Equal(new[] { 3 }, NetMgr.InplayWhiteRitualStacks[true]);
    }

    [Fact]
    public void NetworkPowerupOnlyBuffsAnOpponentDeckCardTheServerSent()
    {
        Battle(network: true);
        var sentCard = Card(Me, Me.DeckCardList);
        var otherCard = Card(Me, Me.DeckCardList);
        NetMgr.networkBattleData.GetReceiveData().ReceiveCardList.Add(new CardDataModel { Index = sentCard.Index });

        // An opponent's powerup reaches two of this side's deck cards, and only sentCard's index
        // came from the server. The expected result is attack 2 with one buff entry on sentCard,
        // and attack 3 on the other card.
        Processor.Activate(SkillOf(Card(Foe, null, "powerup", "offense=1")), new[] { sentCard, otherCard });
        Assert.Equal(2, sentCard.Atk);
        Assert.Single(sentCard.BuffInfoList);
        Assert.Equal(3, otherCard.Atk);
    }

    [Fact]
    public void NetworkRandomArrayOfTheOpponentKeepsTheServersSlotsDistinct()
    {
        Battle(network: true);
        var picked = SkillOf(Card(Foe, null, "quick"));
        // The second part of the server's attach target, "x,4", matches this skill's published
        // count. Its preprocess has already picked index 0.
        picked.PublishedActiveSkillCount = 4;
        NetMgr.PublishedSkillList.Add(picked);
        var preprocess = new SkillPreprocessRandomArrayIndex();
        preprocess.RandomIndexes.Add(0);
        picked.PreprocessList.Add(preprocess);

        var target = Card(Foe, Foe.HandCardList);
        NetMgr.networkBattleData.GetReceiveData().ReceiveCardList.Add(new CardDataModel { Index = target.Index, AttachTarget = "x,4" });
        var skill = (Skill_random_array)SkillOf(Card(Foe, null, "random_array", "random_range=2&max=1&sum=2&is_random_distinct=true"));
        Processor.Activate(skill, new[] { target });
        // With a range of 2, a cap of 1 and distinct picks, the test expects the array [0, 1] both
        // in the target's random arrays and in the skill's selected indexes for that target.
        Assert.Equal(new[] { 0, 1 }, target.SkillApplyInformation.SkillRandomArrays.Single());
        Assert.Equal(new[] { 0, 1 }, skill.SelectedIndex[target]);
    }
}
