/// <summary>
/// スキル発動前の処理
/// </summary>
public abstract class SkillPreprocessBase
{
}
