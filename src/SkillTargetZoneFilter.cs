/*
 * Gathers the chosen zone's cards from one or both players, then narrows them with each card
 * filter in order. Each step works on the previous step's list, and the result is a list of the
 * surviving cards.
 */
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle;

/// <summary>
/// 場所(inplay/hand/deck/cemetery/class)と陣営(self: 自分、other_self: このカード以外の自分、opponent: 相手、both: 両方)の
/// カードを、カードフィルターで順に絞る
/// </summary>
public class SkillTargetZoneFilter : SkillTargetFilterBase
{
    readonly string _zone;
    readonly string _side;
    readonly List<ISkillCardFilter> _cardFilters;

    public SkillTargetZoneFilter(string zone, string side, List<ISkillCardFilter> cardFilters)
    {
        _zone = zone;
        _side = side;
        _cardFilters = cardFilters;
    }

    public override IEnumerable<BattleCardBase> Filtering(SkillBase skill, SkillProcessor skillProcessor)
    {
        var players = new List<BattlePlayerBase>();
        // self, other_self and both include the own player; opponent and both add the opponent.
        // For both, the own cards come first.
        if (_side != "opponent")
        {
            players.Add(skill.SkillPrm.selfBattlePlayer);
        }
        if (_side == "opponent" || _side == "both")
        {
            players.Add(skill.SkillPrm.opponentBattlePlayer);
        }
        // For other_self, the owner card is removed before any filter runs.
        IEnumerable<IReadOnlyBattleCardInfo> cards = players.SelectMany(Cards).Where(c => _side != "other_self" || c != skill.SkillPrm.ownerCard).ToList();
        foreach (var filter in _cardFilters)
        {
            // Every filter receives the skill's OptionValue, so option keys can supply the values
            // it compares against.
            cards = filter.Filtering(cards, skill.OptionValue).ToList();
        }
        // Cast throws if a filter returns an item that is not a BattleCardBase.
        return cards.Cast<BattleCardBase>().ToList();
    }

    IEnumerable<BattleCardBase> Cards(BattlePlayerBase player)
    {
        switch (_zone)
        {
            case "inplay": return player.InPlayCards;
            case "hand": return player.HandCardList;
            case "deck": return player.DeckCardList;
            case "cemetery": return player.SkillInfoCemeterys;
            // class, and any other zone name, gives the player's Class card alone.
            default: return new BattleCardBase[] { player.Class };
        }
    }
}
