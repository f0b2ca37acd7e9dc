/*
 * Holds one skill row's four strings as given. At construction it splits the condition and target
 * strings on "&" into key lists. An empty or null string gives an empty list, so callers never
 * receive null.
 */
using System.Collections.Generic;

/// <summary>
/// カードのスキルパラメーター1つ分(スキル名・発動タイミング・対象・オプション文字列)
/// </summary>
public class SkillBuildInfo
{
    public readonly string _type;
    public readonly string _timing;
    public readonly string _target;
    public readonly string _option;
    /// <summary>条件・対象の"&"区切りのキー</summary>
    public readonly List<string> _parsedConditionNew;
    public readonly List<string> _parsedTargetNew;

    public SkillBuildInfo(string type, string timing, string target, string option, string condition = "")
    {
        _parsedConditionNew = ParseKeys(condition);
        _parsedTargetNew = ParseKeys(target);
        _type = type;
        _timing = timing;
        _target = target;
        _option = option;
    }

    private static List<string> ParseKeys(string text)
    {
        return string.IsNullOrEmpty(text) ? new List<string>() : new List<string>(text.Split('&'));
    }
}
