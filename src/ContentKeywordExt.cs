/// <summary>
/// オプションのキーを文字列にする
/// </summary>
public static class ContentKeywordExt
{
    /// <summary>
    /// 先頭の_を外した名前(_true → "true")
    /// </summary>
    public static string ToStringCustom(SkillFilterCreator.ContentKeyword keyword)
    {
        return keyword.ToString().TrimStart('_');
    }
}
