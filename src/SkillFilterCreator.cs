/*
 * Parses a skill's target string into a target filter, and each "&"-joined key after the first
 * into a card filter. CreateTargetFilter first matches fixed names. Otherwise it splits the first
 * key into a zone and a side and builds the remaining keys with CreateCardFilter. Any part it
 * cannot read makes the whole result null. CreateCardFilter matches fixed kind names, then splits
 * the text at an operator to pick an ability, condition, parameter or numeric filter.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// スキルのオプションとターゲットの文字列からフィルターを作る
/// </summary>
public static class SkillFilterCreator
{
    /// <summary>
    /// オプション文字列のキーと値。true/falseは予約語なので先頭に_を付ける
    /// </summary>
    public enum ContentKeyword
    {
        type,
        target,
        add,
        max,
        sum,
        is_open,
        _true,
        _false,
        add_rally_count,
        gain_skybound_art_count,
        gain_super_skybound_art_count,
        gain_union_burst_count,
        random_range,
        show_battle_log,
        is_random_distinct,
        repeat_type,
        invoke_type,
        card_id,
        offense,
        life,
        token_id,
        update_type,
        repeat_count,
        count,
        skill,
        skill_timing,
        skill_target,
        skill_option,
    }

    /// <summary>場所の名前。ターゲット文字列は「場所_陣営」(陣営はself/other_self/opponent/both、無ければself)</summary>
    static readonly string[] Zones = { "inplay", "hand", "deck", "cemetery", "class" };
    /// <summary>
    /// other_self keeps the own player but drops the owner card (see SkillTargetZoneFilter).
    /// </summary>
    static readonly string[] Sides = { "self", "other_self", "opponent", "both" };
    /// <summary>長いものを先に探す</summary>
    static readonly string[] Operators = { "!=", ">=", "<=", "=", ">", "<" };

    /// <summary>
    /// ターゲット文字列からターゲットフィルターを作る。"&amp;"の後ろはカードフィルター(CreateCardFilter)で、
    /// 例えば"inplay_opponent&amp;unit&amp;guard="は相手の場の守護を持つユニット。知らない文字列はnull
    /// </summary>
    public static SkillTargetFilterBase CreateTargetFilter(string target)
    {
        // A null target matches no case and then returns null at the check below.
        switch (target)
        {
            case "self": return new SkillTargetSelfFilter();
            case "hand": return new SkillTargetHandFilter();
            case "hand_other_self": return new SkillTargetHandOtherSelfFilter();
            case "deck": return new SkillTargetDeckFilter();
            case "last_target": return new SkillTargetLastTargetFilter();
            case "chosen_cards": return new SkillTargetChosenCardsFilter();
        }
        if (string.IsNullOrEmpty(target))
        {
            return null;
        }
        var keys = target.Split('&');
        // A zone matches the whole first key, or its start followed by an underscore:
        // "inplay_opponent" gives inplay, and "inplayx" gives no zone.
        var zone = Zones.FirstOrDefault(z => keys[0] == z || keys[0].StartsWith(z + "_"));
        // With no suffix the side is self; "deck_opponent" gives the side opponent.
        var side = zone == null || keys[0] == zone ? "self" : keys[0].Substring(zone.Length + 1);
        if (zone == null || !Sides.Contains(side))
        {
            return null;
        }
        var cardFilters = keys.Skip(1).Select(CreateCardFilter).ToList();
        // One unreadable card key drops the whole target instead of being skipped.
        if (cardFilters.Contains(null))
        {
            return null;
        }
        return new SkillTargetZoneFilter(zone, side, cardFilters);
    }

    /// <summary>
    /// カードフィルターの文字列から作る。種類("unit"、"unit_and_class"など)、能力と演算子("guard="、"rush!=")、
    /// 数値と演算子と値("buff_count&gt;=2"、"chant_count&gt;=count"(値はオプションのキー)、"rarity=max")。知らない文字列はnull
    /// </summary>
    public static ISkillCardFilter CreateCardFilter(string text)
    {
        switch (text)
        {
            case "unit": return new SkillUnitFilter();
            case "class": return new SkillClassFilter();
            case "field": return new SkillFieldFilter();
            case "chant_field": return new SkillChantFieldFilter();
            case "not_chant_field": return new SkillNotChantFieldFilter();
            case "spell": return new SkillSpellFilter();
            case "unit_and_class": return new SkillUnitAndClassFilter();
            case "unit_and_all_field": return new SkillUnitAndAllFieldFilter();
            case "spell_and_field": return new SkillSpellAndFieldFilter();
            case "unit_and_chant_field": return new SkillUnitAndChantFieldFilter();
            case "unit_and_not_chant_field": return new SkillUnitAndNotChantField();
            case "white_ritual": return new SkillAbilityWhiteRitualFilter();
        }
        // The first operator in Operators that appears anywhere in the text wins, and IndexOf
        // finds its first occurrence. "buff_count>=2" therefore splits into the name buff_count
        // and the value 2.
        var op = Operators.FirstOrDefault(text.Contains);
        if (op == null)
        {
            return null;
        }
        var name = text.Substring(0, text.IndexOf(op));
        var value = text.Substring(text.IndexOf(op) + op.Length);
        // "=true"は真、"!=true"は偽のカードを残す
        var isTrue = (value == "true") == (op == "=");
        int number;
        var isNumber = int.TryParse(value, out number);
        // "rarity=max" becomes name rarity and op max, with number 0. SkillCompareFuncCreator then
        // keeps the cards with the highest rarity.
        if (value == "max" || value == "min")
        {
            op = value;
        }
        switch (name)
        {
            // Ability filters receive only the operator; the text after it is not passed on.
            case "spell_charge": return new SkillAbilitySpellChargeFilter(op);
            case "sneak": return new SkillAbilitySneakFilter(op);
            case "guard": return new SkillAbilityGuardFilter(op);
            case "killer": return new SkillAbilityKillerFilter(op);
            case "rush": return new SkillAbilityRushFilter(op);
            case "quick": return new SkillAbilityQuickFilter(op);
            case "drain": return new SkillAbilityDrainFilter(op);
            case "evolution": return new SkillEvolutionCardFilter(isTrue);
            case "is_inplay": return new SkillConditionIsInplayCardFilter(isTrue);
            case "is_reanimate": return new SkillConditionIsReanimateCardFilter(isTrue);
            // These receive the value as text, so it can be an option key name, as in
            // chant_count>=count.
            case "strict_destroy": return new SkillParameterStrictDestroyFilter(value);
            case "previous_turn_attacked": return new SkillParameterPreviousTurnAttackedFilter(value);
            case "is_chaos": return new SkillParameterIsChaosFilter(value);
            case "chant_count": return new SkillParameterChantCountFilter(value, op);
            case "attack_count": return new SkillParameterAttackCountFilter(value, op);
            case "max_attack_count": return new SkillParameterMaxAttackCountFilter(value, op);
        }
        // The filters below need a literal integer unless the op became max or min;
        // "buff_count>=x" returns null.
        if (!isNumber && op != "max" && op != "min")
        {
            return null;
        }
        switch (name)
        {
            case "buff_count": return new SkillParameterBuffCountFilter(number, op);
            case "buff_life_count": return new SkillParameterBuffLifeCountFilter(number, op);
            case "last_life": return new SkillParameterLastLifeFilter(number, op);
            case "change_max_life_count": return new SkillParameterChangeMaxLifeCountFilter(number, op);
            case "rarity": return new SkillParameterRarityFilter(number, op);
            default: return null;
        }
    }
}
