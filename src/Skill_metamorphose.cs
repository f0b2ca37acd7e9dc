/*
 * Turns each target into another card, choosing the card id from the card_id list or from the
 * distinct ids in the own deck and drawing at random when more than one candidate exists.
 */
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 変身: 対象をcard_idオプションのカード(":"区切りで複数ならランダムに1つ)に変える。
/// target=deckなら自分の山札にあるカードから選ぶ
/// </summary>
public class Skill_metamorphose : SkillBase
{
    public Skill_metamorphose(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var cardIdList = GetMetamorphoseCardIdList();
        var targets = parameter.targetCards.ToList();
        var vfx = ParallelVfxPlayer.Create();
        for (int i = 0; i < targets.Count; i++)
        {
            // One candidate is used directly with no draw; with several, one id is drawn per
            // target, so "100:200" may give different results for two targets.
            var cardId = cardIdList.Count == 1 ? cardIdList[0] : LotteryRandomSelectMetamorphoseCardId(1, cardIdList, i);
            // 候補が無い
            if (cardId <= 0)
            {
                continue;
            }
            // UsedRandom becomes true only when a draw was needed and a card was actually chosen;
            // it is never cleared here.
            UsedRandom |= cardIdList.Count > 1;
            RecordMetamorphoseInfo(cardId);
            // The transformation is run by the target's own player, not by the skill owner.
            vfx.Register(targets[i].SelfBattlePlayer.Metamorphose(targets[i], cardId));
        }
        return VfxWithLoading.Create(vfx);
    }

    /// <summary>
    /// 変身先の候補
    /// </summary>
    public virtual List<int> GetMetamorphoseCardIdList()
    {
        if (RegisterTool.IsMetamorphoseOptionTargetDeckSkill(this))
        {
            // With an empty deck this list is empty; the draw then gets no candidates and, if the
            // filter returns nothing, FirstOrDefault yields 0 and every target is skipped.
            return SkillPrm.selfBattlePlayer.DeckCardList.Select(c => c.BaseParameter.CardId).Distinct().ToList();
        }
        var cardIdList = new List<int>();
        // Pieces that fail to parse are dropped, so "100:x:200" gives [100, 200] and a missing
        // option gives an empty list.
        foreach (var text in OptionValue.GetString(SkillFilterCreator.ContentKeyword.card_id, "").Split(':'))
        {
            int cardId;
            if (int.TryParse(text, out cardId))
            {
                cardIdList.Add(cardId);
            }
        }
        return cardIdList;
    }

    /// <summary>
    /// 候補からランダムに選ぶ。indexは何枚目の対象か
    /// </summary>
    protected virtual int LotteryRandomSelectMetamorphoseCardId(int randomCount, List<int> metamorphoseCardIdList, int index)
    {
        // Draws randomCount ids through the battle-wide random filter and takes the first, or 0
        // when nothing comes back.
        return SkillRandomSelectFilter.Filtering(randomCount, metamorphoseCardIdList, SkillPrm.selfBattlePlayer.BattleMgr).FirstOrDefault();
    }

    /// <summary>
    /// バトル復帰用に変身先を記録する
    /// </summary>
    protected virtual void RecordMetamorphoseInfo(int cardId)
    {
    }
}
