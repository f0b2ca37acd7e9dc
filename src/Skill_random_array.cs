/*
 * Builds an integer array for each target card from random draws, hands the array to the card, and
 * can log it. Option values set the array length, the number of draws, an optional cap per index
 * and whether indices may repeat. Each draw goes through the battle manager's StableRandom.
 * SelectedIndex keeps the indices drawn in capped mode for each card across Start calls. Stop
 * clears all of it, and the lose handler clears one card's entry when that card loses the skill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

public class Skill_random_array : SkillBase
{

    /// <summary>
    /// Indices drawn per card in capped mode. The distinct check reads this, so an index drawn once
    /// is skipped by every later draw, including draws in a later Start.
    /// </summary>
    public Dictionary<BattleCardBase, List<int>> SelectedIndex { get; protected set; } = new Dictionary<BattleCardBase, List<int>>();

    public override bool IsAllowDestroyTarget { get { return true; } }

    public Skill_random_array(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        // A value of -1 means the option is unset. A maxRange of -1 selects the uncapped branch.
        // targetRange becomes the array length and sumDivDice the number of draws.
        var targetRange = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.random_range, -1);
        var maxRange = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.max, -1);
        var sumDivDice = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.sum, -1);
        // show_battle_log must be the literal text "true"; any other value turns off the per-card
        // log.
        var isOutputLog = (OptionValue.GetString(SkillFilterCreator.ContentKeyword.show_battle_log, "")) == "true";
        var isRandomDistinct = OptionValue.GetOption(SkillFilterCreator.ContentKeyword.is_random_distinct) == "true";

        var giveRandomArray = SequentialVfxPlayer.Create();
        foreach (var card in parameter.targetCards)
        {
            if (!SelectedIndex.ContainsKey(card))
            {
                SelectedIndex[card] = new List<int>();
            }

            // 複数回抽選対応
            int[] randomRequestArray = new int[targetRange];
            // Each pass adds 1 to one slot. Example with targetRange 3, sumDivDice 4 and maxRange
            // 2: the draws might give [2,1,1]. Once a slot reaches 2, it drops out of the
            // candidate list.
            for (int j = 0; j < sumDivDice; j++)
            {
                if (maxRange != -1)
                {
                    List<int> notMaxValueIndexList = new List<int>();
                    for (int i = 0; i < targetRange; i++)
                    {
                        if(randomRequestArray[i]<maxRange)
                        {
                            // With distinct on, an index already drawn for this card is excluded,
                            // so each slot ends at 0 or 1 even when maxRange is higher.
                            if (isRandomDistinct && SelectedIndex[card].Contains(i)) continue;

                            notMaxValueIndexList.Add(i);
                        }
                            
                    }

                    // When every slot is capped or excluded, the remaining draws are abandoned, so
                    // the array can sum to less than sumDivDice.
                    if (notMaxValueIndexList.Count() == 0)
                    {
                        break;
                    }

                    int randomIndex = GetRandomCount(notMaxValueIndexList.Count);
                    SelectedIndex[card].Add(notMaxValueIndexList[randomIndex]);
                    randomRequestArray[notMaxValueIndexList[randomIndex]]++;
                }
                else
                {
                    // Uncapped draws may pick any slot and are not recorded in SelectedIndex, so
                    // the distinct option has no effect in this branch.
                    var randomIndex = this.GetRandomCount(targetRange);
                    randomRequestArray[randomIndex]++;
                }
            }

            giveRandomArray.Register(card.SkillApplyInformation.GiveSkillRandomArray(randomRequestArray));

            //カードが死んだ時の削除
            var targetCard = card;
            // The buff and container are null because the handler only drops the card's
            // SelectedIndex entry.
            SetOnLoseEvent(targetCard, null, null);

            // バトルログを表示
            if (IsBattleLog && isOutputLog)
            {
                // Each call passes the whole target list but only this card's array, so one log
                // entry is written per target.
                BattleLogManager.GetInstance().AddLogSkillRandomArray(parameter.targetCards.ToList(), randomRequestArray, this);
            }
        }

        return VfxWithLoading.Create(giveRandomArray);
    }

    public override VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        // Forgets every drawn index before the base stop runs, so a later Start draws with no
        // exclusions.
        SelectedIndex.Clear();

        return base.Stop(skillProcessor);
    }
    

    private int GetRandomCount(int range)
    {
        // The result is used as an index into a list or array of size range.
        return SkillPrm.selfBattlePlayer.BattleMgr.StableRandom(range);
    }

    public override void SetOnLoseEvent(BattleCardBase targetCard, BuffInfo buff, BuffInfoContainer container)
    {
        targetCard.OnLoseSkillOneTime += (SkillBase loseSkill, SkillProcessor skillProcessor, BattleCardBase card) => {
            SelectedIndex.Remove(card);
            return NullVfx.GetInstance();
        };
    }
}
