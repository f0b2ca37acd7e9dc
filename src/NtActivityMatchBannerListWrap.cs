/*
 * Connects activity-match banner data to an NtBannerList widget. LoadBanner waits for
 * ActivityMatchTask's shared _bannerList, copies each entry's image, click and status into the
 * widget's own BannerInfo, registers two callbacks and hands over the list. The widget then calls
 * _OnInitializeItem to fill each item's NtActivityMatchData and JumpHandle to wire its click. Both
 * callbacks look the full entry up again in the shared list by wrapIndex, so that list's order
 * must match the data given to SetBannerData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Wizard;


public class NtActivityMatchBannerListWrap : MonoBehaviour
{
    /// <summary>
    /// One banner entry as held in the shared list; only ImageName, Click and Status are copied to
    /// the widget, and the other fields are read back from the shared list.
    /// </summary>
    public class BannerInfo
    {
        public int Id;
        public int Type;                // 跳转类型
        public string ImageName;
        public string Click;            // url
        public string Status;           // status
        public string Status2;          // 报名按钮跳转url
        public string Message;          // 公告
        public string MessageStatus;    // status
        /// <summary>
        /// NtActivityMatchData uses this as the realtimeSinceStartup reference for the countdown
        /// and MessageStatus as its total seconds.
        /// </summary>
        public float RemainTime;        // 客户端计时逻辑
    }

    public NtBannerList ntBannerList;
    [SerializeField]
    private GameObject _offlineRaceEntryRoot;

    private void Start()
    {

    }

    public IEnumerator LoadBanner()
    {
        // Polls once per frame; if the list is never set, this coroutine and
        // NtActivityMatch.LoadUI, which waits on it, never finish.
        while (Wizard.ActivityMatchTask.ActivityInfo._bannerList == null)
        {
            yield return null;
        }

        List<BannerInfo> bannerData = Wizard.ActivityMatchTask.ActivityInfo._bannerList;

        List<NtBannerList.BannerInfo> data = new List<NtBannerList.BannerInfo>();
        for (int j = 0; j < bannerData.Count; j++)
        {
            NtBannerList.BannerInfo banner = new NtBannerList.BannerInfo();
            banner.ImageName = bannerData[j].ImageName;
            banner.Click = bannerData[j].Click;
            banner.Status = bannerData[j].Status;
            data.Add(banner);
        }

        // 初始化
        ntBannerList.OnInitializeItemCallBack += _OnInitializeItem;
        // 跳转处理
        ntBannerList.JumpHandleCallBack += JumpHandle;
        ntBannerList.SetBannerData(data);
        yield return null;
    }

    protected void JumpHandle(GameObject go, string click, int wrapIndex)
    {
        int index = wrapIndex;
        // wrapIndex is used directly as the shared-list index, matching the copy order in
        // LoadBanner.
        BannerInfo bd = Wizard.ActivityMatchTask.ActivityInfo._bannerList[index];
        // No handler is set here for click values other than this one.
        if (click == "offlinerace_signup")
        {
            // Assigning onClick replaces any earlier listener, so re-initialising an item does not
            // stack handlers.
            UIEventListener.Get(go).onClick = delegate (GameObject gameObject)
            {
                // se
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

                var task = new Wizard.OfflineSignupInfoTask();
                // Status2 is the request parameter; the web view opened afterwards shows
                // bd.Status.
                task.SetParameter(bd.Status2);
                StartCoroutine(Cute.Toolbox.NetworkManager.Connect(
                    task
                    , ((Cute.NetworkTask.ResultCode succeeded) =>
                    {
                        Wizard.SystemText text = Wizard.Data.SystemText;
                        DialogBase dlgBase = UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(bd.Status, Wizard.Data.SystemText.Get("Nt_Arena_OfflineRace_040"));
                        dlgBase.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_GrayBtn);
                        dlgBase.SetButtonText(text.Get("Nt_Arena_OfflineRace_041"), text.Get("Common_0008"));
                        // Button 1 starts the sign-up check on the entry root; no handler is set
                        // for button 2 here.
                        dlgBase.onPushButton1 = () =>
                        {
                            UIManager.GetInstance().CheckSignUp(_offlineRaceEntryRoot, text.Get("Nt_Arena_OfflineRace_009"), null);
                        };
                    }
                ))
                );
            };
        }
    }

    /// <summary>
    /// SetBannerData中调用回调函数
    /// </summary>
    /// <param name="go">WrapContent对应的每一个对象</param>
    /// <param name="wrapIndex">展示的时候顺序</param>
    /// <param name="realIndex">实际索引</param>
    protected void _OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        int index = wrapIndex;
        // Indexes past the end are skipped; for example, wrapIndex 3 with three entries leaves the
        // item unchanged.
        if (Wizard.ActivityMatchTask.ActivityInfo._bannerList != null
            && Wizard.ActivityMatchTask.ActivityInfo._bannerList.Count > index)
        {
            BannerInfo bd = Wizard.ActivityMatchTask.ActivityInfo._bannerList[index];
            var banner = go.GetComponent<NtActivityMatchData>();
            if (banner != null)
                banner.SetData(bd);
        }
    }
}
