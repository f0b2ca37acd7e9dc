/*
 * Builds a single or network battle and lets tests register cards that carry at most one skill
 * built from a skill name, timing, target and option, placed in a zone. Battle resets the game
 * manager, the forecast flag and the battle log, then builds a manager and takes its two players.
 * Card needs one of those players, since the card is made through the player. Ids come from a
 * static counter shared by all tests, so each registered card gets a fresh id.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>A battle of the engine stand-in whose cards get their skills from the game's skill builder.</summary>
public abstract class SkillsWorld : TestWorld
{
    /// <summary>
    /// Each Card call pre-increments this, so the first card gets id 900001, with BaseCardId equal
    /// to it.
    /// </summary>
    private static int _nextCardId = 900000;

    protected BattleManagerBase Mgr;
    protected BattlePlayerBase Me;
    protected BattlePlayerBase Foe;
    protected readonly SkillProcessor Processor = new SkillProcessor();

    protected void Battle(bool network = false)
    {
        GameMgr.CreateIns();
        GameMgr.GetIns().IsNetworkBattle = network;
        BattleManagerBase.IsForecast = false;
        BattleLogManager.Reset();
        Mgr = network ? new NetworkStandardBattleMgr(null) : new SingleBattleMgr(null);
        Mgr.SetupBattlePlayers();
        Me = Mgr.BattlePlayer;
        Foe = Mgr.BattleEnemy;
    }

    /// <summary>
    /// Valid only after Battle(true); on a single battle the cast throws InvalidCastException.
    /// </summary>
    protected NetworkBattleManagerBase NetMgr { get { return (NetworkBattleManagerBase)Mgr; } }

    /// <summary>Registers a card with at most one skill parameter and makes it for the player, in the zone given.</summary>
    protected static BattleCardBase Card(BattlePlayerBase player, List<BattleCardBase> zone, string skill = null, string option = "", string target = null, string timing = "when_play", CardBasePrm.CharaType type = CardBasePrm.CharaType.UNIT)
    {
        var prm = new Wizard.CardParameter { CardId = ++_nextCardId, BaseCardId = _nextCardId, Atk = 2, Life = 3, CharType = type };
        if (skill != null)
        {
            prm.SkillBuildInfos.Add(new SkillBuildInfo(skill, timing, target, option));
        }
        CardBasePrm.Register(prm);
        var card = player.CreateNextIndexCard(prm.CardId);
        if (zone != null)
        {
            zone.Add(card);
        }
        return card;
    }

    protected static SkillBase SkillOf(BattleCardBase card)
    {
        // Single throws unless the card has exactly one skill, which Card gives only when a skill
        // name is passed.
        return card.Skills.Single();
    }

    protected static List<string> Log { get { return BattleLogManager.GetInstance().Entries; } }
}
