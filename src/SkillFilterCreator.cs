using System.Collections.Generic;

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
    }

    /// <summary>
    /// ターゲット文字列からターゲットフィルターを作る。知らない文字列はnull
    /// </summary>
    public static SkillTargetFilterBase CreateTargetFilter(string target)
    {
        switch (target)
        {
            case "self": return new SkillTargetSelfFilter();
            case "hand": return new SkillTargetHandFilter();
            case "hand_other_self": return new SkillTargetHandOtherSelfFilter();
            case "deck": return new SkillTargetDeckFilter();
            case "last_target": return new SkillTargetLastTargetFilter();
            case "chosen_cards": return new SkillTargetChosenCardsFilter();
            default: return null;
        }
    }
}
