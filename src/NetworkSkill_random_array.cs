/*
 * Network random_array skill that fills SelectedIndex from received data, instead of making new
 * random picks, for the opponent's cards in hand or deck. Each received card's AttachTarget holds
 * comma-separated published skill counts. For each count, the random-array preprocess of the
 * matching published skill supplies its RandomIndexes, which are merged into the card's entry
 * without duplicates. The hook is attached in the constructor and runs when the skill starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard.Battle.View.Vfx;
public class NetworkSkill_random_array : Skill_random_array
{
    public NetworkSkill_random_array(NetworkBattleManagerBase battleManager, SkillParameter skillPrm, string option) : base(skillPrm, option)
    {
        // 監視者もしくは自プレイヤーの場合は実行しない
        if (GameMgr.GetIns().IsAdminWatch || SkillPrm.ownerCard.IsPlayer)
        {
            return;
        }

        OnSkillStart += (SkillBase skill, List<BattleCardBase> targetsCard, SkillConditionCheckerOption checkeroption) =>
        {
            // 手札・山札以外にある場合は処理を行わない
            if (targetsCard.Any(c => !c.IsInHand && !c.IsInDeck))
            {
                return;
            }

            List<CardDataModel> receiveData = battleManager.networkBattleData.GetReceiveData().GetReceiveCardList();
            for (int i = 0; i < targetsCard.Count; i++)
            {
                // SingleOrDefault throws if two received entries share the same index, and it
                // returns null when none matches.
                CardDataModel selfCard = receiveData.SingleOrDefault(c => c.Index == targetsCard[i].Index);
                if (selfCard != null && selfCard.AttachTarget != string.Empty)
                {
                    // スキル分参照する
                    string[] attachTargetStr = selfCard.AttachTarget.Split(',');
                    for (int j = 0; j < attachTargetStr.Length; j++)
                    {
                        int targetSkillCount;
                        if (int.TryParse(attachTargetStr[j], out targetSkillCount))
                        {
                            // If no published skill has that count, the count is ignored.
                            SkillBase target = battleManager.PublishedSkillList.SingleOrDefault(s => s.PublishedActiveSkillCount == targetSkillCount);
                            if (target != null)
                            {
                                var preprocess = target.PreprocessList.SingleOrDefault(p => p is SkillPreprocessRandomArrayIndex) as SkillPreprocessRandomArrayIndex;
                                if (preprocess != null)
                                {
                                    // ランダム先のインデックス情報を追加する
                                    AddSelectedIndex(targetsCard[i], preprocess.RandomIndexes.ToList());
                                }
                            }
                        }
                    }
                }
            }
        };
    }

    /// <summary>
    /// ランダム先に取る値を追加する。
    /// 対象にキーが存在しなければ初期化。
    /// </summary>
    private void AddSelectedIndex(BattleCardBase key, List<int> values)
    {
        // The entry is created on first use, so callers don't need to check for it.
        if (!SelectedIndex.ContainsKey(key))
        {
            SelectedIndex[key] = new List<int>();
        }
        for (int i = 0; i < values.Count; i++)
        {
            // Values keep the order in which they first appear. For example, existing [1,3] plus
            // [3,4] gives [1,3,4].
            if (!SelectedIndex[key].Contains(values[i])) 
            {
                SelectedIndex[key].Add(values[i]);
            }
        }
    }
}
