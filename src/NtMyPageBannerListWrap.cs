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

    /// <summary>
    /// Waits frame by frame until the banner list has been loaded, and has no timeout.
    /// </summary>
    public IEnumerator LoadBanner()
    {
        var myPageBanner = Load.data._myPageBannerList;
        while(myPageBanner == null)
        {
            yield return null;
            myPageBanner = Load.data._myPageBannerList;
        }
        var instance = UnisdkMgr.GetInstance();
        instance.Log("bannerList:" + myPageBanner);
        // Only the image, click and status fields are copied; TagType is read later from the
        // source list.
        List<NtBannerList.BannerInfo> bannerList = new List<NtBannerList.BannerInfo>();
        for (int i = 0; i < myPageBanner.Count; i++)
        {
            NtBannerList.BannerInfo myBannerInfo = new NtBannerList.BannerInfo();
            myBannerInfo.ImageName = myPageBanner[i].ImageName;
            myBannerInfo.Click = myPageBanner[i].Click;
            myBannerInfo.Status = myPageBanner[i].Status;
            bannerList.Add(myBannerInfo);
        }
        // The handler is added on every call, so running this coroutine twice makes each item
        // initialise twice.
        ntBannerList.OnInitializeItemCallBack += new Action<GameObject, int, int>(_OnInitializeItem);
        ntBannerList.JumpHandleCallBack += JumpHandle;
        ntBannerList.SetBannerData(bannerList);
    }

    /// <summary>A banner whose click value is a web address opens it in the browser, as the sub banners do.</summary>
    protected void JumpHandle(GameObject go, string click, int wrapIndex)
    {
        if (click.StartsWith("http"))
        {
            UIEventListener.Get(go).onClick = _ => Application.OpenURL(click);
        }
    }

    protected void _OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // wrapIndex is used as the data index, so data lines up only while there are no more items
        // than wrap slots.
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
