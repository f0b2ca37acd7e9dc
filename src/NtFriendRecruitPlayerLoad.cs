/*
 * Loads the emblem and rank icon assets for a list of recruit players after releasing the previous
 * set. LoadAssetGroup builds each player's two paths and skips paths already taken. It loads the
 * paths of the first LOAD_MIN players as one group, then queues the rest per player on
 * m_loadQueue, starts that queue and waits for it to empty. LoadedList records what has finished,
 * so the next call or LoadClear can remove it.
 */
using Cute;
using static Cute.Toolbox;
using ResourcesManager = Cute.ResourcesManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Wizard;

public class NtFriendRecruitPlayerLoad
{
    private const int LOAD_MIN = 6;

    #region 同期用

    public List<string> LoadBookingList = new List<string>();
    public List<string> LoadedList = new List<string>();
    protected Dictionary<int, List<string>> LoadQueueDict = new Dictionary<int, List<string>>();
    protected LoadQueue m_loadQueue = new LoadQueue();

    #endregion

    public IEnumerator LoadAssetGroup(MonoBehaviour mono, List<NtFriendRecruitActivityInfo.FRPlayerInfo> PlayerList, System.Action loadFinish = null)
    {
        var activityData = Data.NtFriendRecruitActivityInfo;

        m_loadQueue.Clear();
        // Waits until the queue stops clearing before the lists are reset for the new run.
        while(m_loadQueue.IsClearing)
        {
            yield return null;
        }

        if (LoadedList.Count > 0)
        {
            Toolbox.ResourcesManager.RemoveAssetGroup(LoadedList);
        }

        LoadedList.Clear();
        LoadBookingList.Clear();
        LoadQueueDict.Clear();

        var noLoadList = new List<string>();
        
        for (int playerIdx = 0; playerIdx < PlayerList.Count; playerIdx++)
        {
            string emblemPath = Toolbox.ResourcesManager.GetAssetTypePath(PlayerList[playerIdx].EmblemId.ToString(), ResourcesManager.AssetLoadPathType.Emblem_S);
            string rankIconPath = Toolbox.ResourcesManager.GetAssetTypePath(PlayerList[playerIdx].Rank.ToString("00"), ResourcesManager.AssetLoadPathType.RankIcon_S);

            var resPathList = new List<string>();
            // noLoadList dedupes paths across players, so an emblem or rank icon shared by several
            // players is listed only under the first player.
            if (!LoadedList.Contains(emblemPath) && !noLoadList.Contains(emblemPath))
            {
                noLoadList.Add(emblemPath);
                resPathList.Add(emblemPath);
            }
            if (!LoadedList.Contains(rankIconPath) && !noLoadList.Contains(rankIconPath))
            {
                noLoadList.Add(rankIconPath);
                resPathList.Add(rankIconPath);
            }

            // Example: with 10 players, indexes 0 to 5 join the single booking group, and 6 to 9
            // each become a queue entry whose id is the index as a string.
            if (playerIdx < LOAD_MIN)
            {
                LoadBookingList.AddRange(resPathList);
            }
            else
            {
                LoadQueueDict.Add(playerIdx, resPathList);
                LoadQueue.Callback callback = null;
                // The callback parses the queue id back into the player index to find that
                // player's paths in LoadQueueDict.
                callback = (id) => {LoadedList.AddRange(LoadQueueDict[int.Parse(id)]);};
                m_loadQueue.AddToLast(playerIdx.ToString(), resPathList, null, callback);
            }
        }

        if (LoadBookingList.Count > 0)
        {
            // loadFinish runs once this first group has loaded, before the queued players finish;
            // if the group is empty, loadFinish is not called.
            yield return mono.StartCoroutine(Toolbox.ResourcesManager.LoadAssetGroupAsync(LoadBookingList, () => 
            {
                LoadedList.AddRange(LoadBookingList);
                if (loadFinish != null) loadFinish();
            }, true));
        }

        // ロードキューへスタート
        m_loadQueue.StartLoad();

        while(!m_loadQueue.IsEmpty)
        {
            yield return null;
        }
    }

    public void LoadClear()
    {
        m_loadQueue.Clear();
        if (LoadedList.Count > 0)
        {
            Toolbox.ResourcesManager.RemoveAssetGroup(LoadedList);
        }
    }

}
