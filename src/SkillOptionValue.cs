/*
 * Splits an option string on "&" into key/value pairs once, at construction, and answers lookups
 * by ContentKeyword. Values stay as text. GetInt and ParseInt convert them, and ParseInt also lets
 * a value name another key that holds the number.
 */
using System.Collections.Generic;

/// <summary>
/// スキルのオプション文字列("key=value&amp;key=value")を読む
/// </summary>
public class SkillOptionValue
{
    readonly Dictionary<string, string> _values = new Dictionary<string, string>();

    public SkillOptionValue(string option)
    {
        if (string.IsNullOrEmpty(option))
        {
            return;
        }
        foreach (var pair in option.Split('&'))
        {
            var index = pair.IndexOf('=');
            // Pairs without "=" or with an empty key are skipped. Only the first "=" splits, so
            // "a=b=c" stores a as "b=c". A repeated key keeps its last value.
            if (index > 0)
            {
                _values[pair.Substring(0, index)] = pair.Substring(index + 1);
            }
        }
    }

    /// <summary>
    /// キーの値。無ければdefaultValue
    /// </summary>
    public string GetOption(SkillFilterCreator.ContentKeyword keyword, string defaultValue = null)
    {
        string value;
        return _values.TryGetValue(ContentKeywordExt.ToStringCustom(keyword), out value) ? value : defaultValue;
    }

    public string GetString(SkillFilterCreator.ContentKeyword keyword, string defaultValue)
    {
        return GetOption(keyword, defaultValue);
    }

    /// <summary>
    /// キーの値を数値で。無い・数値でない時はdefaultValue。isParseなら値を別キーの名前としても読む(ParseInt)
    /// </summary>
    public int GetInt(SkillFilterCreator.ContentKeyword keyword, int defaultValue = 0, bool isParse = false)
    {
        var text = GetOption(keyword);
        if (text == null)
        {
            return defaultValue;
        }
        int value;
        if (int.TryParse(text, out value))
        {
            return value;
        }
        // With "count=3&add=count", GetInt(add, 0, true) cannot parse "count", so ParseInt returns
        // 3. Without isParse the same call returns 0.
        return isParse ? ParseInt(text) : defaultValue;
    }

    /// <summary>
    /// 数値の文字列はその値、オプションのキー名はそのキーの値、それ以外は0
    /// </summary>
    public int ParseInt(string text)
    {
        int value;
        if (int.TryParse(text, out value))
        {
            return value;
        }
        string optionText;
        // Only one step of lookup: if the named key's value is itself a key name, the result is 0.
        if (_values.TryGetValue(text, out optionText) && int.TryParse(optionText, out value))
        {
            return value;
        }
        return 0;
    }
}
