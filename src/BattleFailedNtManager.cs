/*
 * Picks which battle-failure notice to show by testing condition strings from master data against
 * the player's current state. getBattleFailContent sorts every NtBattleFailConditionMaster row by
 * ascending id and returns the first row whose conditions all pass checkCondition, or null if none
 * do. checkCondition splits a condition on '#', uses the first part to look up a check in the
 * static mcondictionFunc table and runs it on the whole split array. getBattleJumpItem is a
 * separate id lookup. GetInstance creates one shared instance lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wizard;
using Wizard.Battle;

public class BattleFailedNtManager
{
    public delegate bool CheckResult<T>(T obj);

    /// <summary>
    /// Maps a condition name to its check, and each check reads its threshold from index 1. For
    /// example "rank_high#5" passes when UserRankHighAllFormat() is 5 or more. "deck_rate_low#40"
    /// passes when the win rate times 100, truncated to int, is at most 40, so a rate of 0.405
    /// becomes 40 and passes. A check with no threshold part returns false, and int.Parse throws on
    /// a non-numeric one.
    /// </summary>
    private static Dictionary<string, CheckResult<string[]>> mcondictionFunc =
        new Dictionary<string, CheckResult<string[]>>()
        {
            {
                "rank_high", urlArr => {
                    bool result = false;
                    if (urlArr != null && urlArr.Length > 1)
                    {
                        int rank = int.Parse(urlArr[1]);
                        if (PlayerStaticData.UserRankHighAllFormat() >= rank)
                        {
                            result = true;
                        }
                    }

                    return result;
                }
            },
            {
                "rank_low", urlArr => {
                    bool result = false;
                    if (urlArr != null && urlArr.Length > 1)
                    {
                        int rank = int.Parse(urlArr[1]);
                        if (PlayerStaticData.UserRankHighAllFormat() <= rank)
                        {
                            result = true;
                        }
                    }

                    return result;
                }
            },
            {
                "deck_rate_high", urlArr => {
                    bool result = false;
                    if (urlArr != null && urlArr.Length > 1)
                    {
                        int deck_rate = int.Parse(urlArr[1]);
                        if ((int) (PlayerStaticData.UserRankCardDeckWinRate * 100f) >= deck_rate)
                        {
                            result = true;
                        }
                    }

                    return result;
                }
            },
            {
                "deck_rate_low", urlArr => {
                    bool result = false;
                    if (urlArr != null && urlArr.Length > 1)
                    {
                        int deck_rate = int.Parse(urlArr[1]);
                        if ((int) (PlayerStaticData.UserRankCardDeckWinRate * 100f) <= deck_rate)
                        {
                            result = true;
                        }
                    }

                    return result;
                }
            },
            {
                "continue_lose", urlArr => {
                    bool result = false;
                    if (urlArr != null && urlArr.Length > 1)
                    {
                        int num = int.Parse(urlArr[1]);
                        // With no rank-match finish data the losing streak counts as 0, so
                        // "continue_lose#0" passes and any threshold of 1 or more fails.
                        if ((Data.RankMatchFinish != null && Data.RankMatchFinish.data != null
                            ? Data.RankMatchFinish.data.continue_lose
                            : 0) >= num)
                        {
                            result = true;
                        }
                    }

                    return result;
                }
            },
            {
                "none", urlArr => { return true; }
            }
        };

    private static BattleFailedNtManager instance;

    public static BattleFailedNtManager GetInstance()
    {
        if (instance == null)
        {
            instance = new BattleFailedNtManager();
        }

        return instance;
    }

    public NtBattleFailJumpItemMaster getBattleJumpItem(int id)
    {
        NtBattleFailJumpItemMaster item = null;
        // Returns null when the id is absent, because TryGetValue leaves item at its default.
        Data.Master.NtBattleFailJumpItemDic.TryGetValue(id, out item);
        return item;
    }

    public NtBattleFailConditionMaster getBattleFailContent()
    {
        List<NtBattleFailConditionMaster> ntBattleFailConditions =
            Data.Master.NtBattleFailConditionDic.Values.ToList();
        // Subtracting ids sorts them ascending, so when several rows match, the lowest id wins.
        ntBattleFailConditions.Sort(
            (NtBattleFailConditionMaster a, NtBattleFailConditionMaster b) => { return a.id - b.id; }
        );

        NtBattleFailConditionMaster battleFailCondition = null;
        for (int index = 0; index < ntBattleFailConditions.Count; index++)
        {
            NtBattleFailConditionMaster ntBattleFailCondition = ntBattleFailConditions[index];
            bool matchCondition = true;
            // A row with an empty conditions list matches, because matchCondition starts as true.
            for (int j = 0; j < ntBattleFailCondition.conditions.Count; j++)
            {
                if (checkCondition(ntBattleFailCondition.conditions[j]) == false)
                {
                    matchCondition = false;
                    break;
                }
            }

            if (matchCondition)
            {
                battleFailCondition = ntBattleFailConditions[index];
                break;
            }
        }

        return battleFailCondition;
    }

    public bool checkCondition(string url)
    {
        bool result = false;
        string[] urlArr = url.Split('#');
        if (urlArr != null && urlArr.Length != 0)
        {
            // An unknown condition name counts as passed, so it never blocks its row.
            if (mcondictionFunc.ContainsKey(urlArr[0]))
            {
                result = mcondictionFunc[urlArr[0]].Invoke(urlArr);
            }
            else
            {
                result = true;
            }
        }

        return result;
    }
}
