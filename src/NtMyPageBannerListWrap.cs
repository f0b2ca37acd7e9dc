/*
 * Feeds the page's banner list: LoadBanner waits for the loaded banner data, copies it into
 * NtBannerList entries and registers two callbacks. _OnInitializeItem fills each wrapped item from
 * the same data through NtMyPageBannerItem. JumpHandle sets what a click on an item does from its
 * click value: opening a URL, changing the view scene or opening a dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using Wizard;
using System.Collections.Generic;
using static Wizard.Data;

public class NtMyPageBannerListWrap : MonoBehaviour
{
    public NtBannerList ntBannerList;
    public class BannerInfo
    {
        public int Id;
        public string ImageName;
        public int TagType; // 0 无任何标签 1 new
        public string Click;
        public string Status;
    }

	// Use this for initialization
	void Start()
    {
        ntBannerList.ShowBar(false);
    }

    public IEnumerator LoadBanner()
    {
        var myPageBanner = Load.data._myPageBannerList;
        // Yields one frame at a time until the data exists, so this must run as a coroutine. An
        // empty list still reaches SetBannerData.
        while(myPageBanner == null)
        {
            yield return null;
            myPageBanner = Load.data._myPageBannerList;
        }
        var instance = UnisdkMgr.GetInstance();
        instance.Log("bannerList:" + myPageBanner);
        List<NtBannerList.BannerInfo> bannerList = new List<NtBannerList.BannerInfo>();
        for (int i = 0; i < myPageBanner.Count; i++)
        {
            // Only ImageName, Click and Status are copied. Id and TagType stay with the source
            // entries, which _OnInitializeItem reads by index.
            NtBannerList.BannerInfo myBannerInfo = new NtBannerList.BannerInfo();
            myBannerInfo.ImageName = myPageBanner[i].ImageName;
            myBannerInfo.Click = myPageBanner[i].Click;
            myBannerInfo.Status = myPageBanner[i].Status;
            bannerList.Add(myBannerInfo);
        }
        // Handlers are added with +=, so each run of this coroutine subscribes them once more.
        ntBannerList.OnInitializeItemCallBack += new Action<GameObject, int, int>(_OnInitializeItem);
        ntBannerList.JumpHandleCallBack += JumpHandle;
        ntBannerList.SetBannerData(bannerList);
    }

    private const string GLOBAL_SERVER_ACTIVITY_PATH = "UI/layoutParts/Dialog/NtGlobalServerActivityDialog";
    private const string CONTEST_QUIZZES_VOTE_ITEM_PATH = "UI/ContestQuizzes/ContestQuizzesVoteItem";

    /// <summary>
    /// A banner whose click value is a web address opens it in the browser, as the sub banners do;
    /// one that names an event opens its screen.
    /// </summary>
    protected void JumpHandle(GameObject go, string click, int wrapIndex)
    {
        // Any value starting with http opens in the browser. Such a value matches no case below,
        // so this handler stays.
        if (click.StartsWith("http"))
        {
            UIEventListener.Get(go).onClick = _ => Application.OpenURL(click);
        }
        // Each case replaces the item's onClick rather than adding to it. A value that matches no
        // case leaves whatever onClick the object already had.
        switch (click)
        {
            case "activity_match":
                UIEventListener.Get(go).onClick = _ => UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.NtActivityMatch);
                break;
            case "activity_cheer":
                UIEventListener.Get(go).onClick = _ => UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.NtActivityPanel);
                break;
            case "back_flow":
                UIEventListener.Get(go).onClick = _ => UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.NtBackFlowActivity);
                break;
            case "bingo":
                UIEventListener.Get(go).onClick = _ => Wizard.Bingo.BingoPage.ChangeSceneBingoPage();
                break;
            case "global_server_activity":
                UIEventListener.Get(go).onClick = _ => UIManager.GetInstance().CreateDialogClose().SetObj(Instantiate(Resources.Load<GameObject>(GLOBAL_SERVER_ACTIVITY_PATH)));
                break;
            case "contest_quizzes":
                UIEventListener.Get(go).onClick = _ => OpenContestQuizzes();
                break;
        }
    }

    /// <summary>
    /// The popularity votes: the vote items held (the exchange's currencies) and the contest, then a
    /// dialog with a vote item for each player of each vote being held.
    /// </summary>
    private void OpenContestQuizzes()
    {
        // The contest request starts only after the exchange request completes, and the dialog is
        // built only after both have completed.
        StartCoroutine(Cute.Toolbox.NetworkManager.Connect(new ExchangeInfoTask(), _ =>
            StartCoroutine(Cute.Toolbox.NetworkManager.Connect(new ContestQuizzesInfoTask(), __ =>
            {
                GameObject list = new GameObject("ContestQuizzesVoteList");
                GameObject itemPrefab = Resources.Load<GameObject>(CONTEST_QUIZZES_VOTE_ITEM_PATH);
                // One vote item per player per vote: two votes with three players each give six
                // children.
                foreach (ContestQuizzesItemInfo item in ContestQuizzesManager.GetInstance().contestQuizzesCurrentItemList)
                {
                    foreach (ContestQuizzesPlayerInfo player in item.playerList)
                    {
                        NGUITools.AddChild(list, itemPrefab).GetComponent<ContestQuizzesVoteItem>().setInfo(item, player);
                    }
                }
                // The grid is added after the children exist, so Reposition lays all of them out.
                list.AddComponent<UIGrid>().Reposition();
                DialogBase dialog = UIManager.GetInstance().CreateDialogClose();
                dialog.SetSize(DialogBase.Size.L);
                dialog.SetObj(list);
            }))));
    }

    protected void _OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // The wrap index is used as the data index and realIndex is ignored. With three banners,
        // index 3 fails the check and the item is left as it was.
        int offsetIndex = wrapIndex;
        // 取出数据
        if (Load.data._myPageBannerList.Count > offsetIndex)
        {
            BannerInfo info = Load.data._myPageBannerList[offsetIndex];
            // 设置数据
            NtMyPageBannerItem lbItem = go.GetComponent<NtMyPageBannerItem>();
            if (lbItem != null) lbItem.SetData(info);
        }
    }
}
