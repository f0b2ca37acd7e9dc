/// <summary>
/// カードに付いたバフ: どのカードのどのスキルによるものか
/// </summary>
public class BuffInfo
{
    public int CardId { get; private set; }
    public SkillBase Skill { get; private set; }

    public BuffInfo(int cardId, SkillBase skill)
    {
        CardId = cardId;
        Skill = skill;
    }
}
