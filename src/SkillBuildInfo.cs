/// <summary>
/// カードのスキルパラメーター1つ分(スキル名・発動タイミング・対象・オプション文字列)
/// </summary>
public class SkillBuildInfo
{
    public readonly string _type;
    public readonly string _timing;
    public readonly string _target;
    public readonly string _option;

    public SkillBuildInfo(string type, string timing, string target, string option)
    {
        _type = type;
        _timing = timing;
        _target = target;
        _option = option;
    }
}
