/*
 * Adds a rally count taken from the skill option, or 0 when it is absent, to the player who owns
 * each target card.
 */
using System.Linq;
using Wizard.Battle.View.Vfx;

public class Skill_change_rally_count : SkillBase
{
    //カードベースから渡ってきたパラメーター取得
    public Skill_change_rally_count(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    //開始処理
    public override VfxWithLoading Start(SkillBase.CallParameter parameter)
    {
        //渡ってきたパラメータ取得、回数取得

        int addValue = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.add_rally_count, 0);

        //配列に対してforeachしている
        foreach (BattleCardBase targetCard in parameter.targetCards.ToArray())
        {
            // The count goes to each target's owner, so two targets owned by one player with
            // option 1 give that player +2.
            targetCard.SelfBattlePlayer.AddRallyCount(addValue);
        }
        return NullVfxWithLoading.GetInstance();
    }
}
