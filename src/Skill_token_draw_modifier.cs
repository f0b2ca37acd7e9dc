/*
 * Marks each target with this skill's buff, then creates the token cards and adds them to the hand
 * of the chosen player.
 */
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// token_id(":"区切り)のカードをrepeat_count回(既定1回)手札に加える。target=opponentなら相手の手札。
/// 対象のカードにはこのスキルのバフが付く
/// </summary>
public class Skill_token_draw_modifier : SkillBase
{
    public Skill_token_draw_modifier(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        // Empty pieces are dropped, so a missing option adds nothing; every other piece must parse
        // as an int.
        var tokenIds = OptionValue.GetString(SkillFilterCreator.ContentKeyword.token_id, "").Split(':').Where(t => t != "").Select(int.Parse).ToList();
        var repeatCount = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.repeat_count, 1);
        // Any target value other than "opponent", including none, puts the cards in the owner's
        // hand.
        var targetPlayer = OptionValue.GetOption(SkillFilterCreator.ContentKeyword.target) == "opponent" ? SkillPrm.opponentBattlePlayer : SkillPrm.selfBattlePlayer;
        foreach (var target in parameter.targetCards.ToList())
        {
            // Buffs depend only on the targets; they are added even when no tokens are listed.
            AddBuffInfoIfNeeded(target);
        }
        // Each round adds the whole list in order: "10:20" with repeat_count 2 gives 10, 20, 10,
        // 20.
        for (int repeat = 0; repeat < repeatCount; repeat++)
        {
            foreach (var tokenId in tokenIds)
            {
                targetPlayer.AddHandCard(targetPlayer.CreateNextIndexCard(tokenId));
            }
        }
        return NullVfxWithLoading.GetInstance();
    }
}
