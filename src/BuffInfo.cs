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

    /// <summary>The skill that gave the buff, and the base card id of its card.</summary>
    public SkillBase SkillFrom { get { return Skill; } }
    public int BaseCardIDFrom { get { return CardId; } }

    public string DivergenceId { get; set; } = string.Empty;
    /// <summary>Set for a buff copied from another card, which was owned by PreviousOwner.</summary>
    public bool IsCopied { get; set; }
    public bool IsCopiedEvolutionSkill { get; set; }
    public BattleCardBase PreviousOwner { get; set; }
    public bool IsPlayer { get; set; }
    public bool IsEvolutionSkill { get; set; }
    public bool IsGetonSkill { get; set; }
    public bool IsSaveBurialRiteSkill { get; set; }
    public bool IsReserveTokenDrawSkill { get; set; }
}
