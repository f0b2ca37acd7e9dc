using System.Linq;
using Wizard;
using Xunit;

/// <summary>The battle's own rules on cards whose skills the skill builder makes: the keywords the attack honours, and the values the AI reads of the battle.</summary>
public class BattleRulesTests : SkillsWorld
{
    public BattleRulesTests()
    {
        Battle();
        BuildGameManagers();
        Mgr.SetupBattle(Enumerable.Range(0, 5).Select(_ => Card(Me, null).CardId).ToList(), Enumerable.Range(0, 5).Select(_ => Card(Me, null).CardId).ToList(), 0, 0);
        Me = Mgr.BattlePlayer;
        Foe = Mgr.BattleEnemy;
        Mgr.CreateEnemyAI("no_deck");
    }

    /// <summary>The player plays a card whose skill gives itself the keyword.</summary>
    private BattleCardBase Play(BattlePlayerBase player, string skill = null, string option = "", CardBasePrm.CharaType type = CardBasePrm.CharaType.UNIT)
    {
        var card = Card(player, player.HandCardList, skill, option, "self", type: type);
        Mgr.PlayHandCard(card);
        return card;
    }

    /// <summary>The AI's value of expr for its leader on the field built from the battle now.</summary>
    private float Value(string expr)
    {
        var leader = Mgr.BuildAIVirtualField().AllyClass;
        var asset = new AICardDataAsset { CardID = leader.BaseId, CardName = "leader" };
        asset.TagList.Add(new AIPlayTagAsset { Type = "PlayBonus", Arg = expr });
        Mgr.EnemyAI.SetupTags(leader, asset);
        return Mgr.EnemyAI.EvaluatePlay(leader, EnemyAI.EmptyPlayPtn);
    }

    [Fact]
    public void TheAttackHonoursGuardDrainShieldKillerAndIndestructible()
    {
        Mgr.TurnStart(Foe);
        var shielded = Play(Foe, "shield", "type=attack");
        var indestructible = Play(Foe, "indestructible");
        var attacker = Play(Foe);
        Mgr.TurnEnd(Foe);
        Mgr.TurnStart(Me);
        var guard = Play(Me, "guard");
        var drain = Play(Me, "drain");
        var killers = new[] { Play(Me, "killer"), Play(Me, "killer") };
        Mgr.TurnEnd(Me);

        // The guard is attacked first: not the leader, not another follower.
        Mgr.TurnStart(Foe);
        Assert.False(Mgr.CanAttack(attacker, Me.Class) || Mgr.CanAttack(attacker, drain));
        Assert.Same(guard, Mgr.ChooseEnemyAttackTarget(attacker));
        Mgr.EnemyAttack(attacker, guard);
        Mgr.TurnEnd(Foe);

        Mgr.TurnStart(Me);
        Me.Class.Life = 10;
        Mgr.Attack(drain, Foe.Class);
        Mgr.Attack(guard, shielded);
        Mgr.Attack(killers[0], indestructible);
        Assert.Equal((18, 12), (Foe.Class.Life, Me.Class.Life));
        Assert.Equal(3, shielded.Life);
        Assert.Contains(guard, Me.CemeteryList);
        Assert.Contains(indestructible, Foe.InPlayCards);
        Mgr.Attack(killers[1], shielded);
        Assert.Contains(shielded, Foe.CemeteryList);
    }

    [Fact]
    public void TheAIReadsHandsCemeteryPpFirstSideEvolvesTagsOwnersAndCosts()
    {
        Mgr.TurnStart(Me);
        Mgr.TurnEnd(Me);
        Mgr.TurnStart(Foe);
        Assert.Equal(4f, Value("HAND_COUNT_E"));
        Assert.Equal((0f, 1f), (Value("IS_ALLY_FIRST"), Value("REST_PP")));

        var spell = Card(Foe, Foe.HandCardList, type: CardBasePrm.CharaType.SPELL);
        spell.Cost = 1;
        Assert.True(spell.Movable(true, false));
        Mgr.BuildAIVirtualField();
        Mgr.PlayEnemyCard(spell);
        Assert.Equal((0f, 1f), (Value("REST_PP"), Value("GRAVE_COUNT")));
        var dear = Card(Foe, Foe.HandCardList);
        dear.Cost = 1;
        Assert.Equal((false, true), (dear.Movable(true, false), dear.Movable(true, true)));

        var follower = Play(Foe);
        Assert.Equal((0f, 0f, 0f), (Value("IS_USED_EVO"), Value("USED_EP_COUNT"), Value("EVO_COUNT_IN_GAME(ALLY)")));
        Mgr.Evolve(follower);
        Assert.Equal((1f, 1f, 1f, 0f), (Value("IS_USED_EVO"), Value("USED_EP_COUNT"), Value("EVO_COUNT_IN_GAME(ALLY)"), Value("EVO_COUNT_IN_GAME(OPPONENT)")));

        // A variant of a card counts as its base card (the card master's base id).
        var owner = Card(Foe, Foe.InPlayCards, "attach_skill", "skill=guard&skill_timing=when_play&skill_target=self", "inplay_other_self");
        owner.BaseParameter.BaseCardId = 100011010;
        Processor.Activate(SkillOf(owner));
        Assert.Equal(1, AIAttachSkillUtility.GetAttachedSkillCount(follower, 100011010));
    }
}
