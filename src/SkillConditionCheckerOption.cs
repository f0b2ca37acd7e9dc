/// <summary>
/// スキル発動条件の判定に渡すオプション
/// </summary>
public class SkillConditionCheckerOption
{
}
