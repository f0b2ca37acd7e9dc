/// <summary>
/// ネットワーク対戦で送る情報を登録するスキルの判定
/// </summary>
public static class RegisterTool
{
    /// <summary>
    /// 変身先候補を山札から取る(target=deck)変身スキルか
    /// </summary>
    public static bool IsMetamorphoseOptionTargetDeckSkill(SkillBase skill)
    {
        // True only for a metamorphose skill whose target option is exactly "deck"; any other
        // value gives false.
        return skill is Skill_metamorphose && skill.OptionValue.GetOption(SkillFilterCreator.ContentKeyword.target) == "deck";
    }
}
