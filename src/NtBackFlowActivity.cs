/*
 * Runs the returning-player activity screen. A coroutine requests the activity, builds one day
 * button per day in a wrap content, centres the day that matches accumulativeDays, then shows that
 * day's missions and rewards. If the response has no days, the screen hides itself and returns to
 * MyPage. Selection comes from UICenterOnChild.onCenter, which updates currentDay and calls
 * RefreshCurrentDayInfo; dragging clears all highlights until a button is centred again. Mission
 * and reward objects are pooled and reused across days, and reward textures load through a
 * ResourceHandler that is unloaded on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XESDKUnity;
using Wizard;
using Cute;
using static Cute.Toolbox;
using ResourcesManager = Cute.ResourcesManager;
using VBlankCancel = Cute.CoroutineTask.VBlankCancel;
using EndBehaviour = Cute.CoroutineTask.EndBehaviour;
using Cute.Http;
using static Wizard.Data;


public class NtBackFlowActivity : UIBase
{
    public UITexture TexBg;
    public UITexture TexChara;
    public GameObject MissionContent;
    public GameObject MissionPrefab;
    public GameObject RewardContent;
    public GameObject RewardPrefab;
    public GameObject RewardType1;
    public GameObject RewardType2;
    public GameObject RewardType2Item;
    public GameObject DayScrollView;
    public GameObject DayBtnContent;
    public GameObject DayPrefab;
    public UILabel RewardDes;
    public UIScrollView MissionScrollView;
    public UIScrollView RewardScrollView;
    /// <summary>
    /// A day id, read as index currentDay - 1 into dayInfoList, so day id 3 reads the third entry.
    /// </summary>
    private int currentDay = 1;
    private List<GameObject> missionTempList = new List<GameObject>();
    private List<GameObject> rewardTempList = new List<GameObject>();
    private ResourceHandler _resourceHandler;
    /// <summary>
    /// Becomes true when the last day item is initialised, or at once when there are no days;
    /// LoadUI waits on it.
    /// </summary>
    private bool IsInitFinish = false;
    /// <summary>
    /// Set when there are no days, so that LoadUI skips its own refresh and ready call.
    /// </summary>
    private bool IsBackToMainScene = false;

    //	初期表示開始
    public override void onFirstStart()
    {
        // Created before any reward item needs it; every texture queued through it is released in
        // OnDestroy.
        this._resourceHandler = NGUITools.AddMissingComponent<ResourceHandler>(this.gameObject);
        IsShowFooterMenu = false;
        UIManager.GetInstance().ShowFooterMenu(false);

        base.onFirstStart();

        //ロードを開始
        StartCoroutine(LoadUI());
    }

    //閉じる
    public void OnCloseBtnClick()
    {
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage, null, null);
    }

    public void OnDayBtnSelect(GameObject centeredObject)
    {
        for (int i = 0; i < DayBtnContent.transform.childCount; ++i)
        {
            var daySpriteBtn = DayBtnContent.transform.GetChild(i).GetComponent<NtBackFlowDayItem>();
            if (daySpriteBtn != null)
            {
                if (daySpriteBtn.gameObject == centeredObject)
                {
                    daySpriteBtn.SetSelect(true);
                    // Refreshes only when the centred id differs from currentDay, so centring the
                    // same day again does nothing more than highlight it.
                    if (daySpriteBtn.DayData != null && currentDay != daySpriteBtn.DayData.id)
                    {
                        currentDay = daySpriteBtn.DayData.id;
                        RefreshCurrentDayInfo();
                    }
                }
                else
                {
                    daySpriteBtn.SetSelect(false);
                }
            }
        }
    }

    public void OnDayScrollView()
    {
        // Clears every highlight while dragging; OnDayBtnSelect sets one again when a child is
        // centred.
        for (int i = 0; i < DayBtnContent.transform.childCount; ++i)
        {
            var daySpriteBtn = DayBtnContent.transform.GetChild(i).GetComponent<NtBackFlowDayItem>();
            daySpriteBtn.SetSelect(false);
        }
    }

    private IEnumerator LoadUI()
    {
        IsInitFinish = false;
        UICenterOnChild centerOnChild = DayBtnContent.GetComponent<UICenterOnChild>();
        UIScrollView scrollView = DayScrollView.GetComponent<UIScrollView>();
        if (centerOnChild != null)
        {
            centerOnChild.onCenter += OnDayBtnSelect;
        }
        if (scrollView != null)
        {
            scrollView.onDragStarted += OnDayScrollView;
        }
        //API通信
        Wizard.BackFlowActivityTask task = new Wizard.BackFlowActivityTask();
        // Set by the item callback when it meets the day equal to accumulativeDays; stays null if
        // no id matches.
        Transform centerItem = null;
        yield return StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (NTR) =>
        {
            BackFlowActivityInfo activityInfo = BackFlowActivityTask.ActivityInfo;
            //API結果判定
            if (activityInfo.dayInfoList.Count <= 0)
            {
                IsInitFinish = true;
                IsBackToMainScene = true;
                this.gameObject.SetActive(false);
                UIManager.GetInstance().OnReadyViewScene(true, null, () =>
                {
                    UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage, null, null);
                });
                return;
            }

            //リソースを読込
            string bgTxName = activityInfo.bgTextureName;
            string charaTxName = activityInfo.charactId;
            List<string> resourcesList = new List<string>();
            string bgTexturPath = Cute.Toolbox.ResourcesManager.GetAssetTypePath(bgTxName, ResourcesManager.AssetLoadPathType.Background, false);
            resourcesList.Add(bgTexturPath);
            string charaTexturePath = Cute.Toolbox.ResourcesManager.GetAssetTypePath(charaTxName, ResourcesManager.AssetLoadPathType.ClassCharaBase, false);
            resourcesList.Add(charaTexturePath);

            UIManager.GetInstance().StartCoroutine(Cute.Toolbox.ResourcesManager.LoadAssetGroupAsync(resourcesList, () =>
            {
                TexBg.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(bgTxName, ResourcesManager.AssetLoadPathType.Background, true), true, false);
                TexChara.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(charaTxName, ResourcesManager.AssetLoadPathType.ClassCharaBase, true), true, false);
            }));

            //グループを設定
            var dayWrap = DayBtnContent.GetComponent<UIWrapContent>();
            dayWrap.maxIndex = 0;
            // Indices run from -(count - 1) to 0; for example, 5 days give minIndex -4 and
            // maxIndex 0.
            dayWrap.minIndex = -(activityInfo.dayInfoList.Count - 1);
            //グループ内容を読込
            dayWrap.onInitializeItem += (GameObject go, int wrapIndex, int realIndex) =>
            {
                // One child exists per day, so the child position wrapIndex (0..count - 1) maps
                // straight to a list entry.
                BackFlowActivityInfo.BFDayInfo data = activityInfo.dayInfoList[wrapIndex];
                GameObject itemObj = go;
                var dayData = itemObj.GetComponent<NtBackFlowDayItem>();
                dayData.name = data.id.ToString();
                dayData.SetData(data);
                // Until the last item has been initialised, every button starts unselected.
                if (!IsInitFinish)
                {
                    dayData.SetSelect(false);
                }

                if (data.id == activityInfo.accumulativeDays)
                {
                    centerItem = itemObj.transform;
                }

                // Reaching the last index ends setup and releases LoadUI's wait loop.
                if (wrapIndex == (activityInfo.dayInfoList.Count - 1))
                {
                    IsInitFinish = true;
                }
            };
            //コピー
            for (int i = 0; i < activityInfo.dayInfoList.Count; i++)
            {
                // One button per day, placed at the origin; SortBasedOnScrollMovement then lays
                // them out and triggers the item callback above.
                GameObject copy = Instantiate(DayPrefab);
                copy.transform.SetParent(DayBtnContent.transform);
                copy.transform.localPosition = UnityEngine.Vector3.zero;
                copy.transform.localScale = UnityEngine.Vector3.one;
            }
            dayWrap.SortBasedOnScrollMovement();
        }));
        while (!IsInitFinish)
        {
            yield return null;
        }

        DayBtnContent.GetComponent<UICenterOnChild>().CenterOn(centerItem);

        if (!IsBackToMainScene)
        {
            // Called directly because OnDayBtnSelect refreshes only on a change of day; for
            // example, centring day 1 while currentDay is still 1 would leave the lists empty.
            RefreshCurrentDayInfo();

            UIManager.GetInstance().OnReadyViewScene(true, null, null);
        }
    }

    public void RefreshCurrentDayInfo()
    {
        BackFlowActivityInfo info = BackFlowActivityTask.ActivityInfo;
        // currentDay must lie in 1..count, or this index throws.
        BackFlowActivityInfo.BFDayInfo dayInfo = info.dayInfoList[currentDay - 1];

        RewardType1.SetActive(false);
        RewardType2.SetActive(false);

        RewardDes.text = dayInfo.rewardDes;

        //ミッションをインスタンス
        var missionCount = dayInfo.missionList.Count - missionTempList.Count;
        for (int i = 0; i < missionCount; i++)
        {
            GameObject copy = Instantiate(MissionPrefab);
            copy.transform.SetParent(MissionContent.transform);
            copy.transform.localPosition = UnityEngine.Vector3.zero;
            copy.transform.localScale = UnityEngine.Vector3.one;
            missionTempList.Add(copy);
        }
        //ミッションを非表示にする
        missionTempList.ForEach((tempChild) =>
        {
            tempChild.SetActive(false);
        });
        //データ反映
        int idx = 0;
        dayInfo.missionList.ForEach((missionData) =>
        {
            var choiceMission = missionTempList[idx++];
            choiceMission.SetActive(true);
            choiceMission.GetComponent<NtBackFlowMissionItem>().SetData(missionData);
        });

        //報酬をインスタンス
        if (dayInfo.rewardList.Count > 1)
        {
            RewardType1.SetActive(true);
            var rewardCount = dayInfo.rewardList.Count - rewardTempList.Count;
            for (int i = 0; i < rewardCount; i++)
            {
                GameObject copy = Instantiate(RewardPrefab);
                copy.transform.SetParent(RewardContent.transform);
                copy.transform.localPosition = UnityEngine.Vector3.zero;
                copy.transform.localScale = UnityEngine.Vector3.one;
                rewardTempList.Add(copy);
            }
            //リワードを非表示にする
            rewardTempList.ForEach((tempChild) =>
            {
                tempChild.SetActive(false);
            });
            //データ反映
            int rewardIdx = 0;
            dayInfo.rewardList.ForEach((rewardData) =>
            {
                var choiceReward = rewardTempList[rewardIdx++];
                choiceReward.SetActive(true);
                choiceReward.GetComponent<NtBackFlowRewardItem>().SetData(rewardData, dayInfo.isFinish, _resourceHandler);
            });
        }
        else
        {
            RewardType2.SetActive(true);
            RewardType2Item.GetComponent<NtBackFlowRewardItem>().SetData(dayInfo.rewardList[0], dayInfo.isFinish, _resourceHandler, true);
        }

        // The grids are enabled so that they lay out the children just shown, and then both scroll
        // views reset their position.
        MissionContent.GetComponent<UIAutoGrid>().enabled = true;
        RewardContent.GetComponent<UIGrid>().enabled = true;
        MissionScrollView.ResetPosition();
        RewardScrollView.ResetPosition();
    }

    protected override void onOpen()
    {
        base.onOpen();
    }

    //! 共通背景を使用する？
    public override bool IsUseCommonBackground()
    {
        return true;
    }

    protected override void onClose()
    {
    }

    protected override void OnDestroy()
    {
        // Releases the assets that the reward items loaded through this handler.
        this._resourceHandler.UnloadAll();
        base.OnDestroy();
    }
}
